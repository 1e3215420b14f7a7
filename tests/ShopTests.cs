/*
 * Tests of the menu scene's gift pack (libao), the pack browser (milisb_Shop), the Leadbolt ad
 * wrapper and the Ogury handler. Gift-pack and shop purchases go through JavaActivity, whose paid
 * flag decides whether coins reach "Earnings". Leadbolt events arrive as messages sent to the
 * object named "GPA", or by reflection when an event handler is private.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The gift pack, the shop browser and the Leadbolt ad wrapper in the menu scene.</summary>
public class ShopTests : SceneTest
{
    public ShopTests() => Scenes.Menu();

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 30000)]
    public void GiftPackPagesThenBuysAndEitherAnswerClosesIt(bool paid, int coins)
    {
        // After the first frame the gift pack is showing, and code 111 has been sent.
        Engine.Frame();
        var gift = Find<libao>();
        Assert.True(gift.all_pic.activeSelf);
        Assert.Contains("u3dToJava_msg 111", JavaActivity.calls);

        // The sequence allbuuton0, allbuuton2, allbuuton0 pages through the pack until every
        // libao_obj is shown and the button shows button_pic[1].
        Host.Click("allbuuton0");
        Host.Click("allbuuton2");
        Host.Click("allbuuton0");
        Assert.True(gift.libao_obj.All(o => o.activeSelf));
        Assert.Same(gift.button_pic[1], gift.button.texture);

        JavaActivity.paid = paid;
        // The buy sends code 90 and closes the pack whether or not it was paid. Only a paid buy
        // adds 30000.
        Host.Click("allbuuton2");

        Assert.Equal("u3dToJava_msg 90", JavaActivity.calls.Last());
        Assert.False(gift.all_pic.activeSelf);
        Assert.Equal(coins, PlayerPrefs.GetInt("Earnings"));
    }

    [Fact]
    public void GiftPackButton1ClosesIt()
    {
        Engine.Frame();
        Host.Click("allbuuton1");
        Assert.False(Find<libao>().all_pic.activeSelf);
    }

    [Fact]
    public void GiftPackStaysHiddenWhenTheNoticeIsOff()
    {
        // With the notice flag "0", the pack stays hidden and code 111 is never sent.
        JavaActivity.isShowNotice = "0";
        Engine.Run(0.1f);
        Assert.False(Find<libao>().all_pic.activeSelf);
        Assert.DoesNotContain("u3dToJava_msg 111", JavaActivity.calls);
    }

    [Fact]
    public void ShopBrowserStepsThroughThreePacksBuysAndLeaves()
    {
        PlayerPrefs.SetInt("Earnings", 100);
        Engine.Frame();
        var shop = Find<milisb_Shop>();
        // On the first pack the back button (button_UI[0]) is hidden, and the balance is shown
        // with a "$" prefix.
        Assert.False(shop.button_UI[0].activeSelf);
        Assert.Equal("$100", shop.button_NowJingBi.text);

        // Two steps forward reach the third pack. There the forward button hides, the back button
        // shows and the middle image is sprite 2.
        Host.Click("button_UI1");
        Host.Click("button_UI1");
        Assert.False(shop.button_UI[1].activeSelf);
        Assert.True(shop.button_UI[0].activeSelf);
        Assert.Same(shop.zhongjianlibao_pic[2], shop.zhongjianlibao.sprite);

        JavaActivity.paid = true;
        // Buying the third pack adds 20000 to the 100 already saved, giving 20100 both stored and
        // shown.
        Host.Click("button_UI2");
        Assert.Equal(20100, PlayerPrefs.GetInt("Earnings"));
        Assert.Equal("$20100", shop.button_NowJingBi.text);

        // The leave button loads "Newmenu".
        Host.Click("button_UI3");
        Assert.Equal("Newmenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The failure handler is private, so it is invoked by reflection as a failed "inapp" load.
    /// </summary>
    static void Fail(Leadbolt ad) =>
        typeof(Leadbolt).GetMethod("onModuleFailedEvent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ad, new object[] { "inapp", "no fill", false });

    [Fact]
    public void LeadboltShowsACachedInterstitialOnceAndRecachesAfterClose()
    {
        Engine.Frame();
        var ad = Find<Leadbolt>();
        // Initialising with a key must switch the screen to auto-rotation.
        Host.Send("GPA", "Init", "key");
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);

        // One cached event allows exactly one successful show. Closing the ad logs a new cache
        // request.
        Host.Send("GPA", "onModuleCachedEvent", "inapp");
        Assert.True(ad.showInterstitialAd());
        Assert.False(ad.showInterstitialAd());

        Assert.Contains("cache intersitial ad called", Log(() => Host.Send("GPA", "onModuleClosedEvent", "inapp")));
    }

    [Fact]
    public void LeadboltRetriesTwentyFailuresThenStops()
    {
        Engine.Frame();
        var ad = Find<Leadbolt>();
        // Twenty-five failures produce only 19 cache requests, so the retries stop before the
        // failures do.
        var log = Log(() => { for (int i = 0; i < 25; i++) Fail(ad); });
        Assert.Equal(19, log.Split("cache intersitial ad called").Length - 1);
    }

    [Fact]
    public void LeadboltLogsOnlyWhenGpaAsks()
    {
        // Logging is turned off before the first frame, so a cached event must write nothing.
        Find<GPA>().isLog = false;
        Engine.Frame();
        Assert.Equal("", Log(() => Host.Send("GPA", "onModuleCachedEvent", "video")));
    }

    [Fact]
    public void OguryHandlerLogsEachCallback()
    {
        var handler = new WHandlerImpl();
        var log = Log(() => { handler.OnAdFound(); handler.OnAdNotFound(); handler.OnAdClosed(); });
        // Carriage returns are removed so the expected text matches on every platform's line
        // endings.
        Assert.Equal("Ogury: onAdFound\nOgury: onAdNotFound\nOgury: onAdClosed\n", log.Replace("\r", ""));
    }
}
