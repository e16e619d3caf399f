/*
 * Drives the main menu scene after Boot. The tests cover menu music and cash display, the canvas
 * chosen on return, level lock state, and starting a level. They also cover the weapon shop with
 * buying and equipping, the music and sound switches, the quit paths that call into the Android
 * activity, and clearing saved prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Session;

public class MenuTests
{
    [Fact]
    public void MenuStartsMusicShowsCashAndOpensTheCanvasAskedForOnReturn()
    {
        Boot();
        // The cash and the static isWeaponPressed flag are set before the first 0.1-second wait.
        // The menu then shows 250 and opens the weapon canvas instead of the main one, and it
        // clears the flag.
        Prefs.Instance.CurrentCash = 250;
        MainMenuNew.isWeaponPressed = true;
        Run("wait 0.1");

        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        Assert.True(MusicController.Music.source.isPlaying);
        Assert.Equal("MenuMusic", MusicController.Music.source.clip.name);
        // The menu plays at full volume, unlike the 0.3 used in a level.
        Assert.Equal(1f, MusicController.Music.source.volume);
        Assert.Equal("250", menu.cashtext.text);
        Assert.Equal("Get Free 20", menu.btnWatchRewardedAd.GetComponentInChildren<Text>().text);
        Assert.False(menu.tel.activeSelf);
        Assert.True(menu.weaponCanvas.activeSelf);
        Assert.False(menu.menuCanvas.activeSelf);
        Assert.False(MainMenuNew.isWeaponPressed);
    }

    [Fact]
    public void LockedLevelsShowTheLockAndPopUpTheMessageOpenOnesShowPlay()
    {
        Boot();
        Run("LevelsButton onClick");
        LevelButton level2 = Find<LevelButton>("Level2");
        // On a fresh run Level2 shows its lock, hides its number and is not interactable, while
        // Level1 is open.
        Assert.True(level2.locked.gameObject.activeSelf);
        Assert.False(level2.number.gameObject.activeSelf);
        Assert.False(level2.GetComponent<Button>().interactable);
        Assert.False(Find<LevelButton>("Level1").locked.gameObject.activeSelf);
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        // Invoking the locked button's onClick brings up no popup; the lock message comes only
        // from Game 2 below.
        Run("Level2 onClick");
        Assert.False(menu.msgPopup.activeSelf);

        Run("MainMenu Game 2");
        Assert.True(menu.msgPopup.activeSelf);
        Assert.Equal("锁住的!", menu.msgHeading.text);
        Assert.False(menu.playScene.gameObject.activeSelf);
        Run("MainMenu OKButton");
        Assert.False(menu.msgPopup.activeSelf);

        // Choosing the open Level1 stores LastLevel 1 and shows the play button.
        Run("Level1 onClick");
        Assert.Equal(1, PlayerPrefs.GetInt("LastLevel"));
        Assert.True(menu.playScene.gameObject.activeSelf);
    }

    [Fact]
    public void StartGameLoadsTheChosenLevel()
    {
        Boot();
        Run("MainMenu Game 1", "MainMenu startGame");

        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameController.Instance);

        Boot();
        // Even with the sdk command sent first, starting level 1 must still reach Level1.
        Run("sdk 129 1", "MainMenu Game 1", "MainMenu startGame");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShopShowsBuysAndEquipsAndTheLevelUsesTheEquippedWeapon()
    {
        Boot();
        Prefs.Instance.CurrentCash = 500;
        Run("WeaponsButton onClick");
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        Assert.Equal("手枪", menu.weaponName.text);
        Assert.True(menu.equipBtn.gameObject.activeSelf);
        // The shop opens on the first weapon, which is already owned and equipped, so the equip
        // button shows equipedImg.
        Assert.Same(menu.equipedImg, menu.equipBtn.image.sprite);

        Run("Weapon2 onClick");
        Assert.Equal("步枪", menu.weaponName.text);
        Assert.Equal("300", menu.weaponPrice.GetComponentInChildren<Text>().text);
        Assert.True(menu.buyButton.gameObject.activeSelf);
        // The selected slot, index 1, turns red, and the previously selected slot 0 goes back to
        // white.
        Assert.Equal(Color.red, menu.buttonImages[1].color);
        Assert.Equal(Color.white, menu.buttonImages[0].color);

        Run("MainMenu BuyWeaponBtn_OnClick");
        // 500 minus the 300 price leaves 200. After the purchase the button shows equipImg until
        // equipWeapon makes weapon 1 the selected one.
        Assert.Equal(200, Prefs.Instance.CurrentCash);
        Assert.True(Prefs.Instance.HasWeapon(1));
        Assert.Same(menu.equipImg, menu.equipBtn.image.sprite);
        Run("MainMenu equipWeapon");
        Assert.Equal(1, Prefs.Instance.SelectedWeapon);

        Run("MainMenu Game 1", "MainMenu startGame");
        // The level then builds the rifle from its table entry: 30 per clip, 150 spare, 35 damage
        // and a spread of 2. The pistol is absent.
        WeaponBehavior rifle = Find<WeaponBehavior>("Player/Rifle");
        Assert.Equal(30, rifle.BulletsLeft);
        Assert.Equal(30, rifle.bulletsPerClip);
        Assert.Equal(150, rifle.Ammo);
        Assert.Equal(35, rifle.damage);
        Assert.Equal(2f, rifle.shotSpread);
        Assert.Null(GameObject.Find("Player/Pistol"));
    }

    [Fact]
    public void BuyingNeedsAtLeastThePrice()
    {
        Boot();
        Prefs.Instance.CurrentCash = 300;
        Run("WeaponsButton onClick", "Weapon2 onClick", "MainMenu BuyWeaponBtn_OnClick");
        // Cash equal to the price is enough: 300 - 300 = 0.
        Assert.Equal(0, Prefs.Instance.CurrentCash);
        Assert.True(Prefs.Instance.HasWeapon(1));

        Run("Weapon3 onClick", "MainMenu BuyWeaponBtn_OnClick");
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        // With 0 cash the third weapon is not bought. Cash stays 0, the need-more-money popup
        // opens and the buy button remains.
        Assert.False(Prefs.Instance.HasWeapon(2));
        Assert.Equal(0, Prefs.Instance.CurrentCash);
        Assert.True(menu.msgPopup.activeSelf);
        Assert.Equal("你需要更多钱", menu.msgDescription.text);
        Assert.True(menu.buyButton.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsPanelOpensAndMusicAndSoundSwitch()
    {
        Boot();
        Run("MainMenu settingsBtn true");
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        Assert.True(menu.settingsPanel.activeSelf);

        // Each ChangeMusic call flips the source's mute together with its label and sprite; the
        // second call undoes the first.
        Run("MainMenu ChangeMusic");
        Assert.True(MusicController.Music.source.mute);
        Assert.Equal("关", menu.musicTxt.text);
        Assert.Same(MusicController.Music.musicOff, menu.MusicImg.sprite);
        Run("MainMenu ChangeMusic");
        Assert.False(MusicController.Music.source.mute);
        Assert.Equal("开", menu.musicTxt.text);

        Run("SoundToggle toggleVolume");
        // The sound toggle works on the global AudioListener volume, not on the music source.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("关", Find<ToggleVolume>("SoundToggle").SoundTxt.text);

        Run("MainMenu settingsBtn false");
        Assert.False(menu.settingsPanel.activeSelf);
    }

    [Fact]
    public void QuitBackKeyAndYesAskTheActivityToQuitAndNoClosesThePopup()
    {
        Boot();
        Run("MainMenu Quit", "key Escape", "MainMenu YesButton");
        // The Quit button, the Escape key (the Android back key) and the Yes button each record
        // one onQuit call on the current activity, so exactly 3 entries match.
        Assert.Equal(3, AndroidJavaObject.Calls.Count(c => c == "com.unity3d.player.UnityPlayer.currentActivity onQuit 0"));

        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        menu.exitPopup.SetActive(true);
        Run("MainMenu NoButton");
        Assert.False(menu.exitPopup.activeSelf);
    }

    [Fact]
    public void DeletePrefsClearsAllAndTheDebugSwitchResetsCashAndLevel()
    {
        Boot();
        Prefs.Instance.CurrentCash = 500;
        Prefs.Instance.SetHasWeaponStatus(1, true);
        PlayerPrefs.SetInt("complete2", 1);
        // DeletePrefs clears the cash, owned weapons and level completion keys alike.
        Run("MainMenu DeletePrefs");
        Assert.Equal(0, Prefs.Instance.CurrentCash);
        Assert.False(Prefs.Instance.HasWeapon(1));
        Assert.Equal(0, PlayerPrefs.GetInt("complete2"));

        PlayerPrefs.SetInt("complete2", 1);
        Run("MainMenu tmpLvl 2", "MainMenu deletePrefs true");
        // After tmpLvl 2 and the debug switch, the cash reads 2, complete2 is cleared again and
        // the delete button is shown.
        Assert.Equal(2, Prefs.Instance.CurrentCash);
        Assert.Equal(0, PlayerPrefs.GetInt("complete2"));
        Assert.True(Find<MainMenuNew>("MainMenu").deleteButton.activeSelf);
    }
}
