/*
 * Builds every scene in code instead of from scene files: Register gives Host one build method per
 * scene, the menu first and then Level1 to Level3, which all share Level. Each build method makes
 * GameObjects through Obj, Add, Label and Btn, fills the scripts' public fields directly and their
 * private serialized ones through Set, and adds the onClick listeners an inspector would hold.
 * Menu and Level both load the WeaponsInfo asset, so the weapon buttons and the player's weapon
 * objects follow its list in count and order. Show keeps one menu canvas visible at a time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as their scene files would hold them: the menu (index 0) and
/// three levels. The names that the scripts look up are fixed by the code.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes in build order: the menu, then the levels.</summary>
    public static void Register()
    {
        // Registered first so it gets index 0, the scene Commands.Boot loads.
        Host.AddScene("MainMenu", Menu);
        // The three levels share one builder, so they hold the same objects and differ only in
        // scene name.
        for (int n = 1; n <= 3; n++)
            Host.AddScene("Level" + n, Level);
    }

    static void Menu()
    {
        var info = (WeaponsInfo)Resources.Load("Data/Weapons/WeaponsInfo");
        Add<Prefs>("Prefs");
        Add<UnityCallSDK>("UnityCallSDK");
        MusicController music = Add<MusicController>("MusicController");
        // Music and sound each get an AudioSource on their own object, which BG_menu, the volume
        // methods and Click play through.
        music.source = music.gameObject.AddComponent<AudioSource>();
        music.menuClip = new AudioClip { name = "MenuMusic" };
        music.musicOn = Art("MusicOn");
        music.musicOff = Art("MusicOff");
        SoundController sound = Add<SoundController>("SoundController");
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        sound.clickClip = new AudioClip { name = "Click" };
        Add<AdmobManager>("AdmobManager");
        Add<IAP>("IAP");
        Add<ShowADNow>("ShowADNow");

        // Kept inactive so the popup does not show on its own; RateManager receives it as its
        // rateUsCanvasPrefab.
        GameObject rateUsCanvas = Obj("RateUsCanvas", null, false);
        RateUsHandler handler = Add<RateUsHandler>("RatePopup", rateUsCanvas);
        // Ties the RatePopupOut clip to RateUsOut_Ended, as an animation event on that clip would.
        handler.gameObject.AddComponent<Animator>().clipEvents["RatePopupOut"] = "RateUsOut_Ended";
        // yesBtn and laterBtn are private serialized fields, so Set reaches them by reflection.
        Set(handler, "yesBtn", Btn("Yes", handler.gameObject));
        Set(handler, "laterBtn", Btn("Later", handler.gameObject));
        Set(Add<RateManager>("RateManager"), "rateUsCanvasPrefab", rateUsCanvas);

        MainMenuNew menu = Add<MainMenuNew>("MainMenu");
        menu.menuCanvas = Obj("MenuCanvas");
        menu.tel = Obj("Tel", menu.menuCanvas);
        menu.btnWatchRewardedAd = Btn("WatchVideo", menu.menuCanvas).gameObject;
        Label("Text", menu.btnWatchRewardedAd, "");
        menu.rewardMsg = Label("RewardMsg", menu.menuCanvas, "");
        menu.deleteButton = Btn("DeleteButton", menu.menuCanvas).gameObject;
        menu.aboutpannel = Obj("AboutPanel", menu.menuCanvas, false);
        menu.quitButton = Btn("QuitButton", menu.menuCanvas);
        // Starts hidden at the root, not inside a canvas: Show turns it on whenever a canvas other
        // than menuCanvas is shown.
        menu.backButton = Btn("BackButton", null, false);

        menu.levelCanvas = Obj("LevelCanvas", null, false);
        for (int n = 1; n <= 3; n++)
        {
            Button button = Btn("Level" + n, menu.levelCanvas);
            // level is declared inside the loop, so each listener calls Game with its own number,
            // 1 to 3, read from num at click time.
            LevelButton level = button.gameObject.AddComponent<LevelButton>();
            level.num = n;
            level.number = Label("Number", button.gameObject, n.ToString());
            level.locked = Add<Image>("Lock", button.gameObject);
            button.onClick.AddListener(() => menu.Game(level.num));
        }
        menu.playScene = Btn("Play", menu.levelCanvas);

        menu.weaponCanvas = Obj("WeaponCanvas", null, false);
        // Sized to the asset's weapon count, so buttonImages[i] belongs to the button for
        // info.weapons[i].
        menu.buttonImages = new Image[info.weapons.Length];
        for (int i = 0; i < info.weapons.Length; i++)
        {
            Button button = Btn("Weapon" + (i + 1), menu.weaponCanvas);
            Weapon weapon = info.weapons[i];
            // weapon is a fresh local on each pass, so each button hands over its own Weapon.
            button.onClick.AddListener(() => menu.WeaponBtn_OnClick(weapon));
            menu.buttonImages[i] = button.image;
        }
        menu.weaponName = Label("WeaponName", menu.weaponCanvas, "");
        menu.displayImage = Add<Image>("Display", menu.weaponCanvas);
        menu.weaponPrice = Obj("Price", menu.weaponCanvas);
        Label("Text", menu.weaponPrice, "");
        menu.buyButton = Btn("Buy", menu.weaponCanvas);
        menu.equipBtn = Btn("Equip", menu.weaponCanvas);
        menu.equipImg = Art("Equip");
        menu.equipedImg = Art("Equipped");

        // The menu's buttons that open a canvas, as the inspector wires them.
        Btn("LevelsButton", menu.menuCanvas).onClick.AddListener(() => Show(menu, menu.levelCanvas));
        Btn("WeaponsButton", menu.menuCanvas).onClick.AddListener(() => { Show(menu, menu.weaponCanvas); menu.defaultWeapon(); });
        menu.backButton.onClick.AddListener(() => Show(menu, menu.menuCanvas));

        // SettingsCanvas stays active whatever Show picks, since Show never touches it.
        GameObject bg = Obj("bg", Obj("SettingsCanvas"));
        GameObject upperStrip = Obj("upperStrip", bg);
        menu.cashtext = Label("Cash", upperStrip, "0");
        CoinAD coin = Btn("Button", upperStrip).gameObject.AddComponent<CoinAD>();
        coin.Getcoin = coin.GetComponent<Button>();
        coin.Getcoin.onClick.AddListener(coin.ClickCoin);
        coin.time = Label("Time", coin.gameObject, "00:00");
        coin.tel = Obj("Tel", upperStrip);
        coin.CoinUI = Obj("CoinPanel", bg);
        coin.AD = Btn("AD", coin.CoinUI).gameObject;
        coin.VideoAD = Btn("VideoAD", coin.CoinUI).gameObject;
        LoginPackage login = Add<LoginPackage>("LoginPanel", bg);
        login.jifei = Btn("Jifei", login.gameObject).gameObject;
        login.ad = Btn("AD", login.gameObject).gameObject;
        login.price = Label("Price", login.gameObject, "").gameObject;
        login.adVideo = Btn("VideoAD", login.gameObject).gameObject;

        menu.settingsPanel = Obj("SettingsPanel");
        ToggleVolume volume = Add<ToggleVolume>("SoundToggle", menu.settingsPanel);
        // Both toggles start with the text MusicController.changeState shows for music on,
        // regardless of the stored choice.
        volume.SoundTxt = Label("Text", volume.gameObject, "开");
        volume.SoundImg = volume.gameObject.AddComponent<Image>();
        volume.volumeOn = Art("VolumeOn");
        volume.volumeOff = Art("VolumeOff");
        GameObject musicToggle = Obj("MusicToggle", menu.settingsPanel);
        menu.musicTxt = Label("Text", musicToggle, "开");
        menu.MusicImg = musicToggle.AddComponent<Image>();

        menu.msgPopup = Obj("MsgPopup", null, false);
        menu.msgHeading = Label("Heading", menu.msgPopup, "");
        menu.msgDescription = Label("Description", menu.msgPopup, "");
        menu.exitPopup = Obj("ExitPopup", null, false);
    }

    static void Level()
    {
        var info = (WeaponsInfo)Resources.Load("Data/Weapons/WeaponsInfo");
        GameController game = Add<GameController>("GameController");
        game.winReward = 100;
        game.HUD = Obj("HUD", game.gameObject);
        game.healthText = Label("Health", game.HUD, "100");
        game.enemiesText = Label("Enemies", game.HUD, "0 \\ 3");
        game.ammo_bulletsText = Label("Ammo", game.HUD, "0 \\ 0");
        game.gameOver = Obj("GameOver", game.gameObject);
        game.gameOverText = Label("Text", game.gameOver, "");
        // GameOver itself is active, so Relive becomes active in the hierarchy as soon as its own
        // flag is set.
        GameRelive relive = Add<GameRelive>("Relive", game.gameOver, false);
        relive.jifeiBai = Btn("JifeiBai", relive.gameObject).gameObject;
        relive.jifeiHei = Btn("JifeiHei", relive.gameObject).gameObject;
        relive.ad = Btn("AD", relive.gameObject).gameObject;
        relive.adVideo = Btn("VideoAD", relive.gameObject).gameObject;
        game.gameWin = Obj("GameWin", game.gameObject, false);
        game.winCash = Label("WinCash", game.gameWin, "");
        game.totalCash = Label("TotalCash", game.gameWin, "");
        game.loading = Obj("Loading", game.gameObject, false);
        game.pausePanel = Obj("PausePanel", game.gameObject, false);
        LuckyPackage lucky = Add<LuckyPackage>("LuckyPackage", game.gameObject, false);
        lucky.jifei = Btn("Jifei", lucky.gameObject).gameObject;
        lucky.ad = Btn("AD", lucky.gameObject).gameObject;
        lucky.price = Label("Price", lucky.gameObject, "").gameObject;
        lucky.adVideo = Btn("VideoAD", lucky.gameObject).gameObject;
        game.luckPackage = lucky.gameObject;
        DoubleCash doubleCash = Add<DoubleCash>("DoubleCash", game.gameObject, false);
        doubleCash.ad = Btn("AD", doubleCash.gameObject).gameObject;
        doubleCash.adVideo = Btn("VideoAD", doubleCash.gameObject).gameObject;
        game.doubleCash = doubleCash.gameObject;

        FPSPlayer player = Add<FPSPlayer>("Player");
        // The walker, input and weapons sit on the player's own object, and FPSPlayer holds each
        // of them in a field.
        player.FPSWalkerComponent = player.gameObject.AddComponent<FPSRigidBodyWalker>();
        player.InputComponent = player.gameObject.AddComponent<InputControl>();
        player.PlayerWeaponsComponent = player.gameObject.AddComponent<PlayerWeapons>();
        player.PlayerWeaponsComponent.weaponOrder = new GameObject[info.weapons.Length];
        for (int i = 0; i < info.weapons.Length; i++)
        {
            // Each weapon is a child of the player named after its asset entry; weaponNumber i
            // equals its slot in weaponOrder, so SelectWeapon(i) shows this one and hides the
            // rest. All of them start active until a selection is made.
            WeaponBehavior weapon = Add<WeaponBehavior>(info.weapons[i].name, player.gameObject);
            weapon.weaponNumber = i;
            player.PlayerWeaponsComponent.weaponOrder[i] = weapon.gameObject;
        }
        game.FPSPlayerComponent = player;

        // The three AI enemies are children of the RemoveEnemies object that GameController holds
        // as enemies.
        game.enemies = Add<RemoveEnemies>("Enemies").gameObject;
        for (int n = 1; n <= 3; n++)
            Add<AI>("Enemy" + n, game.enemies);

        MessageCanvas message = Add<MessageCanvas>("MessageCanvas");
        // MessageCanvas shares GameController's HUD object rather than a copy.
        message.HUD = game.HUD;
        message.msgPopup = Obj("MsgPopup", message.gameObject, false);
        message.msgHeading = Label("Heading", message.msgPopup, "");
        message.msgDescription = Label("Description", message.msgPopup, "");

        Joystick joystick = Add<Joystick>("Joystick");
        Image background = joystick.gameObject.AddComponent<Image>();
        background.rectTransform.sizeDelta = new Vector2(200, 200);
        background.rectTransform.anchoredPosition = new Vector2(150, 150);
        // bgImg and knobImg are private serialized fields of Joystick, set by reflection like
        // inspector values.
        Set(joystick, "bgImg", background);
        Set(joystick, "knobImg", Add<Image>("Knob", joystick.gameObject));
        GameObject buttonPad = Add<ButtonPad>("ButtonPad").gameObject;
        for (int n = 1; n <= 4; n++)
            Btn("Button" + n, buttonPad);
        Add<FPSDisplay>("FPSDisplay");
    }

    /// <summary>
    /// A GameObject starts active and SetActive returns early when nothing changes, so only active
    /// false does anything here; a null parent makes a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        // The object is created with its active state before the component is added, so a
        // component on a hidden object is added while it is hidden.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    // A blank placeholder for missing art.
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // An inspector value of a private serialized field.
    static void Set(object target, string field, object value)
    {
        // Looks up non-public instance fields only, so a public field or a private field of a base
        // class is not found, and a name that is not found makes this throw
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // One menu canvas at a time, with the back button away from the main one.
    static void Show(MainMenuNew menu, GameObject canvas)
    {
        // Each canvas is active only when it is the one asked for: for Show(menu, levelCanvas) the
        // main and weapon canvases go off, the level canvas on, the back button on and the quit
        // button off. Any other object hides all three.
        menu.menuCanvas.SetActive(canvas == menu.menuCanvas);
        menu.levelCanvas.SetActive(canvas == menu.levelCanvas);
        menu.weaponCanvas.SetActive(canvas == menu.weaponCanvas);
        menu.backButton.gameObject.SetActive(canvas != menu.menuCanvas);
        // The quit button always takes the opposite state to the back button.
        menu.quitButton.gameObject.SetActive(canvas == menu.menuCanvas);
    }
}
