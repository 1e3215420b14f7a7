/*
 * Tests of the menu scene, which the constructor builds again for each test. They cover the
 * loading screen, where the change of scene waits for both a full progress bar and MiliPay's init
 * flag. They also cover the shop and ad toggles read from JavaActivity flags, the notice and pop
 * prefabs, the seven-day sign-in record kept in PlayerPrefs, and the lottery panel. An empty
 * active-scene name means the loading screen has not moved on yet.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene's loading screen, visibility, notice, pop, sign-in and lottery.</summary>
public class MenuTests : SceneTest
{
    public MenuTests() => Scenes.Menu();

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void LoadingActivatesOnlyAtFullProgressOnceMiliPayIsInitialised()
    {
        Engine.Frame();
        // Clearing isInit after the first frame holds back the load, even though progress keeps
        // rising.
        MiliPay.Instance.isInit = false;
        Engine.Run(1f);
        // After 1 s the bar is partway. After 3 s it reads 100, but with no init there is still no
        // scene.
        Assert.InRange(Find<Slider>().value, 1f, 99f);
        Engine.Run(2f);
        Assert.Equal(100f, Find<Slider>().value);
        Assert.Equal("", Scene);

        // The init-end message alone lets the waiting load go ahead, and it does so within the
        // Send call itself.
        Host.Send("MiliPay", "javaToU3d_InitEnd", null);

        Assert.Equal("Newmenu", Scene);
    }

    [Fact]
    public void LoadingWaitsForProgressToReach100()
    {
        // With init left as it is, progress is not full at 1.9 s but is full by 2.1 s, so the load
        // falls between the two.
        Engine.Run(1.9f);
        Assert.Equal("", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Newmenu", Scene);
    }

    [Fact]
    public void EmptySceneNameLogsAnErrorAndLoadsNothing()
    {
        // An empty target name must only log the error, and no scene may load even after 3 s.
        Find<JALRITIA_LoadGame>().NeedLoadSceneName = "";
        var log = Log(() => Engine.Run(3f));
        Assert.Contains("Error: 需要加载场景名为空", log);
        Assert.Equal("", Scene);
    }

    [Fact]
    public void ShopAndAdFollowTheJavaFlags()
    {
        // Only the shop flag is turned off: "shangdian" must hide while "guanggao" stays visible.
        JavaActivity.isShowShop = "0";
        Engine.Frame();
        Assert.False(Named("shangdian").activeSelf);
        Assert.True(Named("guanggao").activeSelf);
    }

    [Fact]
    public void NoticeClaimRunsTheCallbackAndCloses()
    {
        Engine.Frame();
        Host.Click("NoticeBtn");
        // The notice instance must be placed under the scene's "Canvas".
        Assert.Equal("Canvas", Named("pfNotice(Clone)").transform.parent.name);

        // The claim button writes its message to the log and destroys the notice.
        Assert.Contains("点击了领取按钮", Log(() => Host.Click("GetBtn")));
        Assert.Null(Named("pfNotice(Clone)"));
    }

    [Fact]
    public void PopShowsTheTextUnderTheTopEnabledCanvas()
    {
        var top = new GameObject("Top").AddComponent<Canvas>();
        top.sortingOrder = 5;
        // The disabled canvas has a higher sorting order than "Top". The pop landing under "Top"
        // therefore shows that disabled canvases are passed over.
        var disabled = new GameObject("Disabled").AddComponent<Canvas>();
        disabled.sortingOrder = 9;
        disabled.enabled = false;
        Engine.Frame();

        Host.Click("showPop");

        var pop = Named("pfPop(Clone)");
        Assert.Equal("Top", pop.transform.parent.name);
        Assert.Equal("这是一条Pop提示", pop.GetComponent<JALRITIA_PopUI>().PopText.text);
    }

    [Fact]
    public void PanelPrefabsWithoutTheirScriptOnlyWarn()
    {
        var manager = Find<JALRITIA_Manager>();
        // Both prefab slots get a bare object that lacks the panel scripts.
        manager.pfNotice = manager.pfPop = new GameObject("Plain");
        Engine.Frame();

        var log = Log(() => { Host.Click("NoticeBtn"); Host.Click("showPop"); });

        // Subtracting one from the piece count gives the number of occurrences: one warning for
        // each of the two clicks, and no leftover clone.
        Assert.Equal(2, log.Split("Warning: JALRITIA_Manager").Length - 1);
        Assert.Null(Named("Plain(Clone)"));
    }

    static JALRITIA_LoginDayUI OpenSignIn()
    {
        Engine.Frame();
        Host.Click("SevenBtn");
        return Find<JALRITIA_LoginDayUI>();
    }

    /// <summary>
    /// The number of sign-in icons shown, which is the count of active entries in signIma.
    /// </summary>
    static int Icons(JALRITIA_LoginDayUI sign) => sign.signIma.Count(o => o.activeSelf);

    [Fact]
    public void SignInOncePerDayThenCloseDestroysThePanel()
    {
        var sign = OpenSignIn();
        // The button is pressed twice on the same day, first by click and then by a direct onClick
        // call. The record must still rise by only one.
        Host.Click("SignBtn");
        sign.SignBtn.onClick.Invoke();

        Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
        Assert.Equal(1, Icons(sign));
        Assert.False(sign.signBtn.enabled);
        // Sprite 0 marks the used button and sprite 1 the available one, as the next test checks.
        Assert.Same(sign.btnSprite[0], sign.signBtn.image.sprite);

        Host.Click("CloseBtn");
        Assert.Null(Named("LoginDay"));
    }

    /// <summary>
    /// (-7, 3): the last sign-in was a week ago with three days done. (-1, 7): yesterday finished
    /// all seven. Both must start a new week with no icons and the button enabled.
    /// </summary>
    [Theory]
    [InlineData(-7, 3)]
    [InlineData(-1, 7)]
    public void OldWeekOrFullSevenFromAnEarlierDayStartsAgain(int days, int signed)
    {
        // The date is stored in DateTime.ToString's current-culture format, which is the form the
        // panel reads back.
        PlayerPrefs.SetString("SignData", DateTime.Today.AddDays(days).ToString());
        PlayerPrefs.SetInt("SignNum", signed);

        var sign = OpenSignIn();

        Assert.Equal(0, Icons(sign));
        Assert.True(sign.signBtn.enabled);
        Assert.Same(sign.btnSprite[1], sign.signBtn.image.sprite);
    }

    [Fact]
    public void TestModeRecordIsWhatThePanelShows()
    {
        // The stored count of 5 must be ignored in test mode. TestDay (today, as "yyyy/MM/dd") and
        // TesdSignNum 2 decide what is shown. Because that day is today, the button is disabled.
        PlayerPrefs.SetInt("SignNum", 5);
        // Find also sees inactive objects, so the test fields can be set before the panel is
        // opened.
        var sign = Find<JALRITIA_LoginDayUI>();
        sign.IsTest = true;
        sign.TestDay = DateTime.Today.ToString("yyyy/MM/dd");
        sign.TesdSignNum = 2;

        OpenSignIn();

        Assert.Equal(2, Icons(sign));
        Assert.False(sign.signBtn.enabled);
    }

    [Fact]
    public void LotteryDrawEndsInTheHintAndCloseWaitsForIt()
    {
        Engine.Frame();
        // The first click opens the panel. ChangeAllTime is then shortened to 1 s, and the second
        // click starts the draw.
        Host.Click("LotteryBtn");
        var lottery = Find<JALRITIA_Lottery>();
        lottery.ChangeAllTime = 1f;
        Host.Click("LotteryBtn");
        // Pressing back while the draw is running must leave the panel open.
        Host.Click("BackBtn");
        Assert.True(Named("Lottery").activeSelf);

        // The flashes' waits add up to about ChangeAllTime, the last wait at most 0.3 s past it.
        Engine.Run(1.3f);
        Assert.True(lottery.HintUI.activeSelf);
        // The hint names an item index from 0 to 3.
        Assert.Matches("^获得物品 [0-3]$", lottery.HintText.text);

        // Confirming the hint logs the item ID and destroys the lottery panel.
        Assert.Contains("获得物品ID", Log(() => Host.Click("HintBtn")));
        Assert.Null(Named("Lottery"));
    }
}
