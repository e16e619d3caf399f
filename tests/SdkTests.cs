/*
 * Drives the game with text commands and checks how it reacts to the native SDK. The command sdk
 * code answer sets what the SDK reports for a code, UnityCallSDK SDKCallU3D code delivers a
 * callback, and wait advances time. Requests are read back from AndroidJavaObject.Calls and log
 * lines from Console.Error. Boot and PlayLevel1 reset static state first, so cash and flags start
 * from their defaults in each test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using static Session;

public class SdkTests
{
    /// <summary>
    /// A plugin call is recorded as this prefix, the code, a second argument (the code again or a
    /// purchase label) and strNull.
    /// </summary>
    const string Plugin = "com.obritra.sdk.U3dPlugin U3dCallIOS ";
    /// <summary>
    /// Prefix of calls on the current activity, followed by the method and its argument.
    /// </summary>
    const string Activity = "com.unity3d.player.UnityPlayer.currentActivity ";

    /// <summary>
    /// Redirects Console.Error to a fresh writer so later log lines can be searched; Session.NewRun
    /// silences it again.
    /// </summary>
    static StringWriter Log()
    {
        var log = new StringWriter();
        System.Console.SetError(log);
        return log;
    }

    [Fact]
    public void MenuStartShowsTelAndTriggersTheCodesItsFlagsAllow()
    {
        Boot();
        // The wait lets the menu query these answers; flags 3 and 1 here lead to requests 101, 104
        // and 129, while 126 at 0 and 128 at 2 are not asked.
        Run("sdk 100 3", "sdk 104 1", "sdk 126 0", "sdk 128 2", "sdk 129 3,5", "wait 0.1");

        Assert.True(Find<MainMenuNew>("MainMenu").tel.activeSelf);
        Assert.True(Find<CoinAD>("Button").tel.activeSelf);
        Assert.Contains(Plugin + "101 101 strNull", AndroidJavaObject.Calls);
        Assert.Contains(Plugin + "104 104 strNull", AndroidJavaObject.Calls);
        Assert.Contains(Plugin + "129 129 strNull", AndroidJavaObject.Calls);
        Assert.DoesNotContain(Plugin + "126 126 strNull", AndroidJavaObject.Calls);
        Assert.DoesNotContain(Plugin + "128 128 strNull", AndroidJavaObject.Calls);
        Assert.True(Find<MainMenuNew>("MainMenu").btnWatchRewardedAd.activeSelf);
    }

    [Fact]
    public void WithSdk113TheLevelLoadsOnItsCallbackOrAfterTenSeconds()
    {
        Boot();
        // With 113 set to 1, starting a level asks for 113 and stays on the menu until its
        // callback arrives.
        Run("sdk 113 1", "MainMenu Game 1", "MainMenu startGame", "wait 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains(Plugin + "113 113 strNull", AndroidJavaObject.Calls);

        Run("UnityCallSDK SDKCallU3D 113", "MessageCanvas OKButton");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        GameController level = GameController.Instance;
        // Ten seconds on, the level is the same instance, so it was loaded only once.
        Run("wait 10");
        Assert.Same(level, GameController.Instance);

        StringWriter log = Log();
        // After death and Restart the reload comes only after 10 s: same instance at 9.8 s, a new
        // one at 10.0 s.
        Run("Player HitPoints 0", "wait 2", "GameController Restart", "wait 9.8");
        Assert.Same(level, GameController.Instance);
        Run("wait 0.2");
        Assert.NotSame(level, GameController.Instance);
        Assert.DoesNotContain("couldn't be called", log.ToString());
    }

    [Fact]
    public void AdTriggersAskTheSdkForTheCodesItsFlagsAllow()
    {
        Boot();
        // Flags change after the menu has started; ShowADNow Send must then ask for 104 once and
        // for 128, not for 126, and keep the menu.
        Run("wait 0.1", "sdk 104 3", "sdk 128 1", "ShowADNow Send");
        Assert.Single(AndroidJavaObject.Calls.FindAll(c => c == Plugin + "104 104 strNull"));
        Assert.Contains(Plugin + "128 128 strNull", AndroidJavaObject.Calls);
        Assert.DoesNotContain(Plugin + "126 126 strNull", AndroidJavaObject.Calls);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        StringWriter log = Log();
        Run("AdmobManager ShowInterstitial");
        Assert.Contains("Inter Show", log.ToString());
    }

    [Fact]
    public void RatePopupShowsAfterTheFirstLaunchLaterHidesAndYesRates()
    {
        Boot();
        // On the first launch Rateus calls showInfo 0 on the activity and no RatePopup appears.
        Run("MainMenu Rateus", "wait 2");
        Assert.Contains(Activity + "showInfo 0", AndroidJavaObject.Calls);
        Assert.Null(GameObject.Find("RatePopup"));

        // The popup shows 1.5 s after returning from a first game; Later hides it without setting
        // IsRateDone, so it shows again next time.
        Run("MainMenu Game 1", "MainMenu startGame", "MessageCanvas OKButton", "GameController Menu", "wait 1.5");
        Assert.True(RateManager.Instance.IsRatePopupVisible);
        Run("Later onClick");
        Assert.False(RateManager.Instance.IsRatePopupVisible);
        Assert.False(Prefs.Instance.IsRateDone);
        Assert.Null(GameObject.Find("RateUsCanvas(Clone)"));

        Run("MainMenu startGame", "MessageCanvas OKButton", "GameController Menu", "wait 1.5");
        Assert.NotNull(GameObject.Find("RateUsCanvas(Clone)"));
        StringWriter log = Log();
        // Yes sets IsRateDone, closes the canvas and logs OpenURL for the store page of
        // Application.identifier; later returns show nothing.
        Run("Yes onClick");
        Assert.True(Prefs.Instance.IsRateDone);
        Assert.Null(GameObject.Find("RateUsCanvas(Clone)"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, log.ToString());

        Run("MainMenu startGame", "MessageCanvas OKButton", "GameController Menu", "wait 1.5");
        Assert.Null(GameObject.Find("RateUsCanvas(Clone)"));
    }

    [Fact]
    public void FinishedRewardedVideoPaysAndCongratulates()
    {
        Boot();
        // A finished rewarded video adds 20 to the empty balance and swaps the watch button for
        // the congratulations popup.
        Run("MainMenu ShowRewardedAd");
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        Assert.Equal(20, Prefs.Instance.CurrentCash);
        Assert.Equal("CONGRATULATIONS!", menu.msgHeading.text);
        Assert.True(menu.msgPopup.activeSelf);
        Assert.False(menu.btnWatchRewardedAd.activeSelf);
    }

    [Fact]
    public void CoinCardOffersByFlagPaysClosesAndGatesTheButtonByTheCountdown()
    {
        Boot();
        // Answer 1,90 for code 57 shows the video variant; GetVideoCoin asks for 57 with the
        // purchase label.
        Run("sdk 57 1,90", "Button onClick");
        CoinAD coin = Find<CoinAD>("Button");
        Assert.True(coin.VideoAD.activeSelf);
        Assert.False(coin.AD.activeSelf);
        Run("Button GetVideoCoin");
        Assert.Contains(Plugin + "57 购买道具 strNull", AndroidJavaObject.Calls);

        // The callback pays 50, closes the card and disables Getcoin for the 90 seconds taken from
        // the answer.
        Run("UnityCallSDK SDKCallU3D 57");
        Assert.Equal(50, Prefs.Instance.CurrentCash);
        Assert.False(coin.CoinUI.activeSelf);
        Assert.False(coin.Getcoin.interactable);
        Assert.Equal("01:29", coin.time.text);
        // The card cannot reopen during the countdown; after 1 + 89 = 90 s Getcoin works again.
        Run("wait 1", "Button onClick");
        Assert.False(coin.CoinUI.activeSelf);
        Run("wait 89");
        Assert.True(coin.Getcoin.interactable);

        // Flag 0 shows the paid variant; GetCoin calls buy 0 on the activity and pays 50 more,
        // taking cash from 50 to 100.
        Run("sdk 57 0", "Button onClick");
        Assert.True(coin.AD.activeSelf);
        Run("Button GetCoin");
        Assert.Equal(100, Prefs.Instance.CurrentCash);
        Assert.False(coin.CoinUI.activeSelf);
        Assert.Contains(Activity + "buy 0", AndroidJavaObject.Calls);
    }

    [Fact]
    public void LoginPackageShowsOncePerRunAndPaysOnItsCallback()
    {
        Boot();
        // Flag 1 for 52 shows the video variant; the 52 callback pays 50 and hides the panel.
        Run("sdk 52 1", "wait 0.1");
        LoginPackage login = Find<LoginPackage>("SettingsCanvas/bg/LoginPanel");
        Assert.True(login.adVideo.activeSelf);
        Assert.False(login.jifei.activeSelf);
        Run("SettingsCanvas/bg/LoginPanel GetPackage");
        Assert.Contains(Plugin + "52 购买道具 strNull", AndroidJavaObject.Calls);
        Run("UnityCallSDK SDKCallU3D 52");
        Assert.Equal(50, Prefs.Instance.CurrentCash);
        Assert.False(login.gameObject.activeSelf);

        // GameObject.Find skips inactive objects, so this checks the panel was not shown again.
        Run("MainMenu Game 1", "MainMenu startGame", "GameController Menu");
        Assert.Null(GameObject.Find("SettingsCanvas/bg/LoginPanel"));
    }

    [Fact]
    public void NoAdsPurchaseIsUnpaidUnlessTheStorePays()
    {
        Boot();
        // Only with UnityPurchasing.Paid does buying set IsNoAdsPurchased.
        Run("IAP BuyNoAds");
        Assert.False(Prefs.Instance.IsNoAdsPurchased);

        UnityPurchasing.Paid = true;
        Run("IAP BuyNoAds");
        Assert.True(Prefs.Instance.IsNoAdsPurchased);

        StringWriter log = Log();
        Run("IAP RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
    }

    [Fact]
    public void ReliveReloadsTheLevelWithoutTheEnemiesKilled()
    {
        PlayLevel1();
        // With Enemy1 dead and flag 1 for 51, the relive offer after death uses video.
        Run("sdk 51 1", "Enemy1 Die", "Player HitPoints 0", "wait 2", "GameController ShowRelive");
        GameRelive relive = Find<GameRelive>("Relive");
        Assert.True(relive.adVideo.activeSelf);
        Assert.False(relive.ad.activeSelf);
        Run("Relive GetVideoRelive");
        Assert.Contains(Plugin + "51 购买道具 strNull", AndroidJavaObject.Calls);

        // The reloaded level keeps Enemy1 dead; the counter ends in 2, for Enemy2 and Enemy3.
        Run("wait 1", "MessageCanvas OKButton");
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.Equal("0 \\ 2", GameController.Instance.enemiesText.text);

        // Callback code 1 also revives, now keeping Enemy2 dead too.
        Run("Enemy2 Die", "UnityCallSDK SDKCallU3D 1", "wait 1", "MessageCanvas OKButton");
        Assert.Null(GameObject.Find("Enemy2"));
        Assert.NotNull(GameObject.Find("Enemy3"));
        Assert.Equal("0 \\ 1", GameController.Instance.enemiesText.text);
    }

    [Fact]
    public void LuckyPackageOffersByFlagAndPaysOnItsCallback()
    {
        PlayLevel1();
        // Flag 1 for 54 offers the lucky package by video after all three kills; its callback
        // leaves 150 cash and hides it.
        Run("sdk 54 1", "Enemy1 Die", "Enemy2 Die", "Enemy3 Die", "wait 2");
        LuckyPackage lucky = Find<LuckyPackage>("LuckyPackage");
        Assert.True(lucky.adVideo.activeSelf);
        Assert.False(lucky.jifei.activeSelf);
        Run("LuckyPackage GetPackage");
        Assert.Contains(Plugin + "54 购买道具 strNull", AndroidJavaObject.Calls);

        Run("UnityCallSDK SDKCallU3D 54");
        Assert.Equal(150, Prefs.Instance.CurrentCash);
        Assert.False(lucky.gameObject.activeSelf);
    }

    [Fact]
    public void DoubleCashOffersByFlagAndPaysOnItsCallback()
    {
        PlayLevel1();
        // Flag 1 for 56 offers double cash by video; its callback shows win cash 60, leaves the
        // balance at 130 and hides the offer.
        Run("sdk 56 1", "Enemy1 Die", "Enemy2 Die", "Enemy3 Die", "wait 2.1");
        DoubleCash doubleCash = Find<DoubleCash>("DoubleCash");
        Assert.True(doubleCash.adVideo.activeSelf);
        Assert.False(doubleCash.ad.activeSelf);
        Run("DoubleCash GetVideoDoubleCash");
        Assert.Contains(Plugin + "56 购买道具 strNull", AndroidJavaObject.Calls);

        Run("UnityCallSDK SDKCallU3D 56");
        Assert.EndsWith("60", GameController.Instance.winCash.text);
        Assert.Equal(130, Prefs.Instance.CurrentCash);
        Assert.False(doubleCash.gameObject.activeSelf);
    }

    [Fact]
    public void TimedAdPausePausesAsksTheSdkAndCallbacksResume()
    {
        Boot();
        // Answer 1,0 gives the default 50 s interval: time runs at 49.8 s and stops at 50.0 s with
        // a request for 106.
        Run("sdk 106 1,0", "wait 49.8");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(Plugin + "106 106 strNull", AndroidJavaObject.Calls);

        // Each of callbacks 106, 15 and 115 resumes time from a forced 0.
        foreach (string code in new[] { "106", "15", "115" })
        {
            Time.timeScale = 0f;
            Run("UnityCallSDK SDKCallU3D " + code);
            Assert.Equal(1f, Time.timeScale);
        }

        // Callback 102 asks for 109 when the flag for 109 is 1.
        Run("sdk 109 1", "UnityCallSDK SDKCallU3D 102");
        Assert.Contains(Plugin + "109 109 strNull", AndroidJavaObject.Calls);
    }

    [Fact]
    public void PictureInfoIsParsedFromTheActivitysAnswer()
    {
        Boot();
        // Groups are split by @ and entries by #; id a appears twice, so there are two keys and a
        // keeps its first entry: position (10, 5) and text hi, while b's size is 14.
        Run("java GetInfo a#b#a@10#20#30@5#6#7@hi#yo#no@12#14#16@255#0#0@255#128#0@0#255#0@0#0#255", "UnityCallSDK ReceiveMsg x");
        UnityCallSDK sdk = UnityCallSDK.Instance;
        Assert.Equal(2, sdk.TextureInfo.Count);
        Assert.Equal(new Vector2(10f, 5f), sdk.TextureInfo["a"].Pos);
        Assert.Equal("hi", sdk.TextureInfo["a"].Text);
        Assert.Equal(14f, sdk.TextureInfo["b"].Textsize);
    }

    [Fact]
    public void SdkTimesComeFromTheirQueries()
    {
        // Code 57 at 1,90 gives 90; 3,0 gives 120; flag 0 falls back to code 7, whose 1,45 gives
        // 45; 2,90 with 7 at 0,45 gives 0 and getTime false.
        foreach (var (answers, time, got) in new[] { (new[] { "sdk 57 1,90" }, 90f, true), (new[] { "sdk 57 3,0" }, 120f, true), (new[] { "sdk 57 0,90", "sdk 7 1,45" }, 45f, true), (new[] { "sdk 57 2,90", "sdk 7 0,45" }, 0f, false) })
        {
            Boot();
            Run(answers);
            Run("wait 0.1");
            Assert.Equal(time, UnityCallSDK.Instance.time);
            Assert.Equal(got, UnityCallSDK.Instance.getTime);
        }

        // For code 106, 1,0 is on at 50 s, 3,30 is on at 30 s, and 2,30 is off with 0.
        foreach (var (answer, on, interval) in new[] { ("1,0", true, 50), ("3,30", true, 30), ("2,30", false, 0) })
        {
            Boot();
            Run("sdk 106 " + answer, "wait 0.1");
            Assert.Equal(on, UnityCallSDK.Instance.ad50bool);
            Assert.Equal(interval, UnityCallSDK.Instance.ad50timer);
        }
    }

    [Fact]
    public void RewardTiersOfCodes2And4()
    {
        Boot();
        // Taken while shown, since GameObject.Find misses it once hidden.
        Run("sdk 2 1", "wait 0.1");
        GameObject login = GameObject.Find("SettingsCanvas/bg/LoginPanel");
        // Callback 2 pays by flag: 0 pays nothing and the panel stays, 1 pays 50 and hides it, 3
        // pays 500, taking cash from 50 to 550.
        Run("sdk 2 0", "UnityCallSDK SDKCallU3D 2");
        Assert.Equal(0, Prefs.Instance.CurrentCash);
        Assert.True(login.activeSelf);
        Run("sdk 2 1", "UnityCallSDK SDKCallU3D 2");
        Assert.Equal(50, Prefs.Instance.CurrentCash);
        Assert.False(login.activeSelf);
        Run("sdk 2 3", "UnityCallSDK SDKCallU3D 2");
        Assert.Equal(550, Prefs.Instance.CurrentCash);

        Run("MainMenu Game 1", "MainMenu startGame", "MessageCanvas OKButton", "sdk 4 2");
        // Forced active so that callback 4 at flag 2 can be seen hiding it while paying 500,
        // taking cash from 550 to 1050.
        GameController.Instance.luckPackage.SetActive(true);
        Run("UnityCallSDK SDKCallU3D 4");
        Assert.Equal(1050, Prefs.Instance.CurrentCash);
        Assert.False(GameController.Instance.luckPackage.activeSelf);
    }

    [Fact]
    public void TextureColoursScaleTo255AndABadAnswerIsLogged()
    {
        // Colour strings scale by 1/255: 255, 255, 128 and 0 give (1, 128/255, 0, 1).
        var info = new TextureInfo("id", "0", "0", "t", "1", "255", "255", "128", "0");
        Assert.Equal(new Color(1f, 128f / 255f, 0f, 1f), info.Color);

        Boot();
        // Too few groups make parsing throw IndexOutOfRangeException, which is logged, and nothing
        // is stored.
        Run("java GetInfo a#b@1");
        StringWriter log = Log();
        Run("UnityCallSDK ReceiveMsg x");
        Assert.Contains("IndexOutOfRangeException", log.ToString());
        Assert.Empty(UnityCallSDK.Instance.TextureInfo);
    }
}
