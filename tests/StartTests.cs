using UnityEngine;
using UnityEngine.Audio;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void HandshakeAnswersFlagsThenInitEnd()
    {
        Engine.Reset();
        MiliPay.Instance = null;
        JavaActivity.isShowAD = "0";
        var pay = new GameObject("MiliPay").AddComponent<MiliPay>();
        pay.new_au = new AudioMixer();

        Engine.Frame();

        Assert.True(pay.isInit);
        Assert.Equal(new[] { "0", "1", "1", "0" }, new[] { pay.isShenHeBao, pay.isShowShop, pay.isShowNotice, pay.isShowAD });
        Assert.Equal(new[] { "u3dToJava_initQuest" }, JavaActivity.calls);
    }
}
