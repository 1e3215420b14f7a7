using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh app: the scripts' statics cleared before a scene is built.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        MiliPay.Instance = null;
        MiliPay.PaySuccessCallback = MiliPay.NoPaySdkCallback = null;
        JALRITIA_Manager.Instance = null;
        JALRITIA_GameManager.Instance = null;
        GPA.Instance = null;
        Coins.earning = 0;
    }

    /// <summary>The first component of that type in the scene, active or not.</summary>
    protected static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static GameObject Named(string name) => Engine.Objects.LastOrDefault(o => o.name == name);

    protected static string Log(Action act)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}

public class StartTests : SceneTest
{
    [Fact]
    public void HandshakeAnswersFlagsThenInitEnd()
    {
        Engine.Reset();
        JavaActivity.isShowAD = "0";
        var pay = new GameObject("MiliPay").AddComponent<MiliPay>();
        pay.new_au = new AudioMixer();

        Engine.Frame();

        Assert.True(pay.isInit);
        Assert.Equal(new[] { "0", "1", "1", "0" }, new[] { pay.isShenHeBao, pay.isShowShop, pay.isShowNotice, pay.isShowAD });
        Assert.Equal(new[] { "u3dToJava_initQuest" }, JavaActivity.calls);
    }
}
