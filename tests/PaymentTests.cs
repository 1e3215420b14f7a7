/*
 * Tests of the payment paths in the menu scene. The constructor builds the scene, runs its first
 * frame and then empties JavaActivity.calls, so each test sees only the calls to the Java layer
 * that it caused itself. They cover purchase codes, success and failure callbacks, the
 * review-build path, coin reissue, exit and the music mixer.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The demo shop, the ad reward, payment results, coin reissue, exit and music.</summary>
public class PaymentTests : SceneTest
{
    public PaymentTests()
    {
        Scenes.Menu();
        Engine.Frame();
        // Clearing after the first frame drops the calls made during startup.
        JavaActivity.calls.Clear();
    }

    [Fact]
    public void SixBtnAddsCoinsOnlyWhenPaid()
    {
        // An unpaid request still goes to the Java layer but adds no coins.
        Host.Click("SixBtn");
        Assert.Equal(0, Coins.earning);

        JavaActivity.paid = true;
        Host.Click("SixBtn");

        // Both clicks send code 0, but only the paid one adds 4000, both to Coins.earning and to
        // the saved "Earnings".
        Assert.Equal(new[] { "u3dToJava_msg 0", "u3dToJava_msg 0" }, JavaActivity.calls);
        Assert.Equal(4000, Coins.earning);
        Assert.Equal(4000, PlayerPrefs.GetInt("Earnings"));
    }

    [Fact]
    public void UnknownCodeSendsNothing()
    {
        // BuyGold is private, so it is called by reflection with code "5", which must produce no
        // Java call.
        typeof(DemoShopUI).GetMethod("BuyGold", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<DemoShopUI>(), new object[] { "5" });
        Assert.Empty(JavaActivity.calls);
    }

    [Fact]
    public void AdBtnClearsTheCoinCallbackAndSends99()
    {
        JavaActivity.paid = true;
        Host.Click("SixBtn");
        Host.Click("ADBtn");

        // The ad sends code 99 as the second call. Earnings staying at 4000 shows that the coin
        // callback set up by SixBtn does not fire again.
        Assert.Equal("u3dToJava_msg 99", JavaActivity.calls[1]);
        Assert.Equal(4000, Coins.earning);
    }

    [Fact]
    public void FailRunsTheFailureCallbackAnythingElseTheSuccessOne()
    {
        string ran = "";
        MiliPay.PaySuccessCallback = () => ran += "S";
        MiliPay.NoPaySdkCallback = () => ran += "F";

        // "fail" and "Fail" both take the failure path and "success" takes the other one, so the
        // expected result is "FFS".
        foreach (var answer in new[] { "fail", "Fail", "success" }) Host.Send("MiliPay", "javaToU3d_back", answer);

        Assert.Equal("FFS", ran);
    }

    [Fact]
    public void ReviewBuildPaysWithoutTheJavaLayerAndQuitsItself()
    {
        bool paid = false;
        MiliPay.PaySuccessCallback = () => paid = true;
        // With the review flag "1", a purchase succeeds at once and exit quits, both without any
        // call to the Java layer.
        Host.Send("MiliPay", "javaToU3d_isShenHeBao", "1");

        MiliPay.Instance.u3dToJava_msg("0");
        Host.Click("ExitBtn");

        Assert.True(paid);
        Assert.True(Engine.quit);
        Assert.Empty(JavaActivity.calls);
    }

    [Fact]
    public void ExitGoesToTheJavaLayerWhichClosesTheGame()
    {
        Host.Click("ExitBtn");
        Assert.Equal(new[] { "u3dToJava_exit" }, JavaActivity.calls);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GetGoldAddsItsTierAndSavesIt()
    {
        int total = 0;
        // Tiers 0 to 3 add 4000, 9000, 20000 and 30000. The unknown "9" adds 4000 like tier 0. The
        // running total is checked after each message.
        foreach (var (type, coins) in new[] { ("0", 4000), ("1", 9000), ("2", 20000), ("3", 30000), ("9", 4000) })
        {
            Host.Send("MiliPay", "javaToU3d_GetGold", type);
            total += coins;
            Assert.Equal(total, PlayerPrefs.GetInt("Earnings"));
        }
    }

    [Fact]
    public void MusicSetsTheMixerByBgmBool()
    {
        var pay = MiliPay.Instance;
        // With bgmBool at its starting value, the parameter is 0. Setting it false and applying
        // again gives -80.
        pay.setShenYing();
        pay.new_au.GetFloat("MyExposedParam", out float on);
        pay.bgmBool = false;
        pay.setShenYing();
        pay.new_au.GetFloat("MyExposedParam", out float off);

        Assert.Equal((0f, -80f), (on, off));
    }
}
