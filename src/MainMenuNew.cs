/*
 * Runs the main menu scene: it switches between the menu, level and weapon canvases, buys and
 * equips weapons, picks a level, shows popups and offers a rewarded video ad. Cash and weapon
 * ownership live in Prefs.Instance, and Update copies cash into the label every frame, so
 * purchases and rewards appear without an explicit refresh. Other scenes choose where the menu
 * opens by setting the static isNextPressed or isWeaponPressed flag before loading it. Game stores
 * the chosen level under "LastLevel" and reveals the play button. startGame then runs a series of
 * SDK code queries and loads that scene, either directly or through an SDK callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenuNew : MonoBehaviour
{
    /// <summary>
    /// openLevelCanvas and openWeaponCanvas each hide menuCanvas as they show their own canvas, and
    /// each swaps quitButton for backButton.
    /// </summary>
    public GameObject menuCanvas;
    public GameObject levelCanvas;
    public GameObject weaponCanvas;

    public GameObject settingsPanel;
    
    public Button playScene;
    public Button backButton;
    public Button quitButton;

    public Text cashtext;

    /// <summary>
    /// Copy of Prefs.Instance.CurrentCash, reread in Start and in every Update; purchases and
    /// rewards change Prefs, not this field.
    /// </summary>
    private int cash;

    public int tmpLvl = 1;

    /// <summary>
    /// Inspector switch that Update reads every frame. While it is true, Update writes tmpLvl into
    /// the stored cash, zeroes the "complete" key for level tmpLvl and shows deleteButton; while it
    /// is false the button stays hidden.
    /// </summary>
    public bool deletePrefs;
    public GameObject deleteButton;
    public GameObject btnWatchRewardedAd;
    public Text rewardMsg;
    public int rewardedCoins = 20;


    /// <summary>
    /// These flags are static so they survive scene loads. MessageCanvas.WeaponsButton sets
    /// isWeaponPressed before loading scene 0, and Start reads both flags. openLevelCanvas and
    /// openWeaponCanvas each clear their own flag, so a later visit shows the main canvas again.
    /// </summary>
    public static bool isNextPressed;
    public static bool isWeaponPressed;

    [Header("Weapon Info")]
    public Text weaponName;
    public Image displayImage;
    public GameObject weaponPrice;
    public Button buyButton;
    public Button equipBtn; 

    public Sprite equipedImg;
    public Sprite equipImg;
    /// <summary>
    /// Indexed with weaponsInfo.IndexOf, so the array must hold one image per weapon, in the same
    /// order as the weapons in weaponsInfo.
    /// </summary>
    public Image[] buttonImages;
    WeaponsInfo weaponsInfo;
    Weapon selectedWeapon;

    [Header("Pop up Windows")]
    public GameObject exitPopup;
    public GameObject msgPopup;
    public Text msgHeading;
    public Text msgDescription;
    public GameObject aboutpannel;

    public Text musicTxt;
    public Image MusicImg;

    public GameObject tel;

    // Use this for initialization
    void Start()
    {
        MusicController.Music.BG_menu();
        MusicController.Music.fullVolume();

        weaponsInfo = Resources.Load("Data/Weapons/WeaponsInfo") as WeaponsInfo;
        playScene.gameObject.SetActive(false);
        settingsPanel.SetActive(false);

        cash = Prefs.Instance.CurrentCash;
        // Time.timeScale is global and outlives scene loads, so it is reset here in case the
        // previous scene left the game paused, as MessageCanvas.pauseGame does.
        Time.timeScale = 1;

        if (isNextPressed)
            openLevelCanvas();

        if (isWeaponPressed)
            openWeaponCanvas();

        btnWatchRewardedAd.GetComponentInChildren<Text>().text = "Get Free " + rewardedCoins.ToString();
        // Availability is checked only here; after a reward, RewardCoins hides the button until
        // the menu starts again.
        CheckVideoAvailability();

        UnityCallSDK.U3dCallSDK("101", new string[] { "101" });

        // GameObject.Find looks the controller up by its exact name, so an object named
        // "MusicController" must exist when Start runs. This hands that controller this scene's
        // music text and image.
        GameObject.Find("MusicController").GetComponent<MusicController>().musicTxt = this.musicTxt;
        GameObject.Find("MusicController").GetComponent<MusicController>().MusicImg = this.MusicImg;

        // tel starts hidden and is shown only when the first comma-separated field of the "100"
        // reply is "2" or "3". Split on a reply without commas gives a one-element array that
        // holds the whole reply.
        tel.gameObject.SetActive(false);

        string returnStrBtnMore = UnityCallSDK.U3dCallSDKReturnString("100", new string[] { "100" });
        string[] resultBtnMore = returnStrBtnMore.Split(',');
        if (resultBtnMore[0] == "2" || resultBtnMore[0] == "3")
        {
            tel.gameObject.SetActive(true);
        }

        // The same pattern repeats for codes "104", "126", "128" and "129", in that order. Each
        // code is queried with U3dCallSDKReturnString, and U3dCallSDK is called with the same code
        // when the first field is "1" or "3". startGame and ShowADNow.Send run this same sequence.
        string returnStrINTERSTITIAL = UnityCallSDK.U3dCallSDKReturnString("104", new string[] { "104" });
        string[] resultINTERSTITIAL = returnStrINTERSTITIAL.Split(',');
        if (resultINTERSTITIAL[0] == "1" || resultINTERSTITIAL[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("104", new string[] { "104" });
        }

        string returnStrGETOFFERWALL = UnityCallSDK.U3dCallSDKReturnString("126", new string[] { "126" });
        string[] resultGETOFFERWALL = returnStrGETOFFERWALL.Split(',');
        if (resultGETOFFERWALL[0] == "1" || resultGETOFFERWALL[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("126", new string[] { "126" });
        }

        string returnStrGETOFFERWALLPOINT = UnityCallSDK.U3dCallSDKReturnString("128", new string[] { "128" });
        string[] resultGETOFFERWALLPOINT = returnStrGETOFFERWALLPOINT.Split(',');
        if (resultGETOFFERWALLPOINT[0] == "1" || resultGETOFFERWALLPOINT[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("128", new string[] { "128" });
        }

        string returnStrGETREWARDEDVIDEO = UnityCallSDK.U3dCallSDKReturnString("129", new string[] { "129" });
        string[] resultGETREWARDEDVIDEO = returnStrGETREWARDEDVIDEO.Split(',');
        if (resultGETREWARDEDVIDEO[0] == "1" || resultGETREWARDEDVIDEO[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("129", new string[] { "129" });
        }
    }

    public void ChangeMusic()
    {
        GameObject.Find("MusicController").GetComponent<MusicController>().changeState();
    }

    // Update is called once per frame
    void Update()
    {
        if (deletePrefs)
        {
            Prefs.Instance.CurrentCash = tmpLvl;
            PlayerPrefs.SetInt("complete" + tmpLvl, 0);
            deleteButton.SetActive(true);
        }
        else
        {
            deleteButton.SetActive(false);
        }

        // Rereading Prefs every frame is what lets the label follow BuyWeapon, RewardCoins and the
        // deletePrefs branch above.
        cash = Prefs.Instance.CurrentCash;
        cashtext.text = cash.ToString();

    }

    /// <summary>
    /// Opened from Start when isNextPressed is set. Clearing the flag means the next menu load
    /// shows the main canvas unless a scene sets the flag again. It also calls "chapingAD" on the
    /// current Android activity through UnityPlayer.
    /// </summary>
    void openLevelCanvas()
    {
         Debug.Log("lmn---openLevelCanvas");
        levelCanvas.SetActive(true);
        menuCanvas.SetActive(false);
        backButton.gameObject.SetActive(true);
        quitButton.gameObject.SetActive(false);
        isNextPressed = false;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("chapingAD", new object[] { 0 });
    }

    void openWeaponCanvas()
    {
         Debug.Log("lmn---openWeaponCanvas");
        weaponCanvas.SetActive(true);
        menuCanvas.SetActive(false);
        backButton.gameObject.SetActive(true);
        quitButton.gameObject.SetActive(false);
        isWeaponPressed = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("chapingAD", new object[] { 0 });
    }

    public void defaultWeapon()
    {
        selectedWeapon = weaponsInfo.weapons[Prefs.Instance.SelectedWeapon];

        WeaponBtn_OnClick(selectedWeapon);
    }

    public void WeaponBtn_OnClick(Weapon weapon)
    {
        SoundController.Sound.Click();
        SelectWeapon(weapon);
    }

    /// <summary>
    /// Resets every button image to white, then tints the chosen weapon's button red. An unowned
    /// weapon shows its price and the buy button. An owned weapon shows the equip button, with
    /// equipedImg if its index equals Prefs.Instance.SelectedWeapon and equipImg otherwise.
    /// Example: with weapons 0 and 2 owned and 0 equipped, selecting 2 shows equipImg.
    /// </summary>
    void SelectWeapon(Weapon weapon)
    {
        for (int i = 0; i < buttonImages.Length; i++)
        {
            buttonImages[i].color = Color.white;
        }

        selectedWeapon = weapon;

        displayImage.sprite = selectedWeapon.weaponImage;
        weaponName.text = selectedWeapon.weaponName;

        buttonImages[weaponsInfo.IndexOf(selectedWeapon)].color = Color.red;

        if (!Prefs.Instance.HasWeapon(weaponsInfo.IndexOf(selectedWeapon)))
        {
            weaponPrice.gameObject.GetComponentInChildren<Text>().text = selectedWeapon.price.ToString();
            buyButton.gameObject.SetActive(true);
            weaponPrice.SetActive(true);
            equipBtn.gameObject.SetActive(false);
        }
        else
        {
            buyButton.gameObject.SetActive(false);
            weaponPrice.SetActive(false);
            equipBtn.gameObject.SetActive(true);

            if (Prefs.Instance.SelectedWeapon == weaponsInfo.IndexOf(selectedWeapon))
                equipBtn.image.sprite = equipedImg;
            else
                equipBtn.image.sprite = equipImg;
        }
    }

    public void BuyWeaponBtn_OnClick()
    {
        SoundController.Sound.Click();
        if (!Prefs.Instance.HasWeapon(weaponsInfo.IndexOf(selectedWeapon)))
        {
            if (BuyWeapon(selectedWeapon))
            {
                buyButton.gameObject.SetActive(false);
                weaponPrice.SetActive(false);
                equipBtn.gameObject.SetActive(true);
                equipBtn.image.sprite = equipImg;
                cashtext.text = cash.ToString();
            }
            else
            {
                showPopMsg("消息!", "你需要更多钱");
                //User does not have enough money
            }
        }
    }

    /// <summary>
    /// The purchase succeeds when cash is at least the price, so an exact amount is enough.
    /// Example: cash 100 and price 80 mark the weapon owned and leave 20; cash 70 returns false and
    /// changes nothing.
    /// </summary>
    bool BuyWeapon(Weapon weapon)
    {
        if (Prefs.Instance.CurrentCash >= weapon.price)
        {
            Prefs.Instance.SetHasWeaponStatus(weaponsInfo.IndexOf(weapon), true);
            Prefs.Instance.CurrentCash -= weapon.price;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Stores the selected weapon's index as the equipped one and changes only this button's
    /// sprite; other weapons' panels are redrawn only when they are selected.
    /// </summary>
    public void equipWeapon()
    {
         Debug.Log("lmn---equipWeapon");
        Prefs.Instance.SelectedWeapon = weaponsInfo.IndexOf(selectedWeapon);
        equipBtn.image.sprite = equipedImg;
    }

    /// <summary>
    /// Level 1 is always open. Any other level opens only when PlayerPrefs holds a nonzero
    /// "complete" key for that same level number. Example: Game(3) reads "complete3", which reads
    /// as 0 when missing, and shows the locked message.
    /// </summary>
    public void Game(int level)
    {
        SoundController.Sound.Click();
        if (level != 1 && PlayerPrefs.GetInt("complete" + level) == 0)
        {
            showPopMsg("锁住的!", "清理之前的关卡以解锁");
        }
        else
        {
            // startGame and LoadingGame later use LastLevel as a scene build index; the level also
            // goes to LevelSelection.selectedLvlIdx.
            PlayerPrefs.SetInt("LastLevel", level);
            LevelSelection.selectedLvlIdx = level;
            playScene.gameObject.SetActive(true);
        }
    }

    //设置
    public void settingsBtn(bool value)
    {
        Debug.Log("lmn---settingsBtn");
        SoundController.Sound.Click();
        settingsPanel.SetActive(value);
    }

    //进入游戏
    public void startGame()
    {
        SoundController.Sound.Click();
        playScene.gameObject.SetActive(false);

        // In this branch LoadingGame is passed as the callback, so it becomes the load path. The
        // split result is kept for the repeat test further down.
        string ReturnStrSHOW_SPLSH = UnityCallSDK.U3dCallSDKReturnString("113", new string[] { "113" });
        string[] resultSHOW_SPLSH = ReturnStrSHOW_SPLSH.Split(',');
        if (resultSHOW_SPLSH[0] == "1" || resultSHOW_SPLSH[0] == "3")
        {
            UnityCallSDK.Instance.CallU3d2Sdk(LoadingGame, "113");
        }


        string ReturnStrINTERSTITIAL = UnityCallSDK.U3dCallSDKReturnString("104", new string[] { "104" });
        string[] resultINTERSTITIAL = ReturnStrINTERSTITIAL.Split(',');
        if (resultINTERSTITIAL[0] == "1" || resultINTERSTITIAL[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("104", new string[] { "104" });
        }

        string ReturnStrGETOFFERWALL = UnityCallSDK.U3dCallSDKReturnString("126", new string[] { "126" });
        string[] resultGETOFFERWALL = ReturnStrGETOFFERWALL.Split(',');
        if (resultGETOFFERWALL[0] == "1" || resultGETOFFERWALL[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("126", new string[] { "126" });
        }

        string ReturnStrGETOFFERWALLPOINT = UnityCallSDK.U3dCallSDKReturnString("128", new string[] { "128" });
        string[] resultGETOFFERWALLPOINT = ReturnStrGETOFFERWALLPOINT.Split(',');
        if (resultGETOFFERWALLPOINT[0] == "1" || resultGETOFFERWALLPOINT[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("128", new string[] { "128" });
        }

        string ReturnStrGETREWARDEDVIDEO = UnityCallSDK.U3dCallSDKReturnString("129", new string[] { "129" });
        string[] resultGETREWARDEDVIDEO = ReturnStrGETREWARDEDVIDEO.Split(',');
        if (resultGETREWARDEDVIDEO[0] == "1" || resultGETREWARDEDVIDEO[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("129", new string[] { "129" });
        }
        if (resultSHOW_SPLSH[0] != "1" && resultSHOW_SPLSH[0] != "3")
        {
            // The level is loaded here only when the "113" check does not trigger. Otherwise
            // loading depends on the "113" callback.
            SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("LastLevel"));
        }

  
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("bannerAD", new object[] { 0 });
    }
    /// <summary>
    /// Loads the scene whose build index is stored under "LastLevel". If Game never stored one,
    /// PlayerPrefs returns 0, the same index MessageCanvas.WeaponsButton loads to reach this menu.
    /// </summary>
    public void LoadingGame()
    {
        SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("LastLevel"));
    }
    //评价
    public void Rateus()
    {
        Debug.Log("lmn---this.aboutpannel.SetActive(true);SoundController.Sound.Click();");
        Debug.Log("lmn---this.aboutpannel.SetActive(true);SoundController.Sound.Click();");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("showInfo", new object[] { 0 });
    }

    //更多游戏
    public void MoreGames()
    {
        SoundController.Sound.Click();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    
    public void DeletePrefs()
    {
        SoundController.Sound.Click();
        // Clears every PlayerPrefs key, including the "complete" and "LastLevel" keys used here
        // and "isVolumeOff" from ToggleVolume.
        PlayerPrefs.DeleteAll();
        Debug.Log("Prefs Deleted");
    }

    public void Quit()
    {
         Debug.Log("lmn---Quit");
         AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("onQuit",new object[] { 0 });
    }

    public void YesButton()
    {
         Debug.Log("lmn---YesButton");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("onQuit",new object[] { 0 });
    }

    //退出页面时点击不
    public void NoButton()
    {
        exitPopup.SetActive(false);
    }

    public void OKButton()
    {
        msgPopup.SetActive(false);
    }

    void showPopMsg(string heading, string description)
    {
         Debug.Log("lmn---showPopMsg");
        msgHeading.text = heading;
        msgDescription.text = description;
        msgPopup.SetActive(true);
    }


    //show video ad
    void ShowVideoAd()
    {
        if (Advertisement.IsReady())
        {
        }
    }

    void CheckVideoAvailability()
    {
        if (Advertisement.IsReady("rewardedVideo"))
            btnWatchRewardedAd.SetActive(true);
        else
            btnWatchRewardedAd.SetActive(false);
    }

    void RewardCoins()
    {
        // Adds rewardedCoins to the stored cash, and Update carries the new total to the label.
        // Hiding the button stops another claim until Start checks availability again.
        Prefs.Instance.CurrentCash += rewardedCoins;
        btnWatchRewardedAd.SetActive(false);
        showPopMsg("CONGRATULATIONS!", "Your reward have been added successfully");
    }

    void hideMsg()
    {
        rewardMsg.gameObject.SetActive(false);
    }

    //Script Attached to Button
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // Only a finished ad pays out; skipped and failed views are just logged.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                RewardCoins();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
