/*
 * Exercises a level scene end to end through the Session helpers. Each test starts level 1 with
 * PlayLevel1, or boots to the menu. It then sends Run text commands that name an object and a
 * member with arguments, or a wait in seconds, and asserts on components found by their path. The
 * tests cover HUD values and colours, the objective and pause panels, the win, death and
 * out-of-ammo endings, the touch joystick and button pad, the frame-rate label and the Android
 * callback.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Session;

public class LevelTests
{
    [Fact]
    public void LevelSetsUpTheEquippedWeaponAndTheHud()
    {
        PlayLevel1();
        WeaponBehavior pistol = Find<WeaponBehavior>("Player/Pistol");
        // The pistol starts with a full clip of 12 and 60 spare rounds, so the HUD below shows "12
        // \ 60". The doubled backslash is C# escaping.
        Assert.Equal(12, pistol.BulletsLeft);
        Assert.Equal(12, pistol.bulletsToReload);
        Assert.Equal(60, pistol.Ammo);
        Assert.Equal(20, pistol.damage);
        Assert.Equal(3f, pistol.shotSpread);
        // Only the equipped weapon stays under the player.
        Assert.Null(GameObject.Find("Player/Rifle"));

        GameController game = GameController.Instance;
        Assert.Equal("100", game.healthText.text);
        Assert.Equal("12 \\ 60", game.ammo_bulletsText.text);
        Assert.Equal(Color.white, game.ammo_bulletsText.color);
        Assert.Equal("0 \\ 3", game.enemiesText.text);
        // Level music plays at 0.3, while the menu test expects 1.
        Assert.Equal(0.3f, MusicController.Music.source.volume);

        Run("Player sprintHold true");
        Assert.True(Find<FPSRigidBodyWalker>("Player").sprintActive);
    }

    [Fact]
    public void HudColoursFollowAmmoAndHealthThresholds()
    {
        PlayLevel1();
        Text ammo = GameController.Instance.ammo_bulletsText;
        Text health = GameController.Instance.healthText;
        // Ammo colour steps from white at 21 to yellow at 20 and to red at 10, so both thresholds
        // are inclusive; only these points are checked.
        Run("Player/Pistol Ammo 21");
        Assert.Equal(Color.white, ammo.color);
        Run("Player/Pistol Ammo 20");
        Assert.Equal(Color.yellow, ammo.color);
        Run("Player/Pistol Ammo 10");
        Assert.Equal(Color.red, ammo.color);

        // Health has no yellow step: 21 is white and 20 is already red.
        Run("Player HitPoints 21");
        Assert.Equal(Color.white, health.color);
        Run("Player HitPoints 20");
        Assert.Equal(Color.red, health.color);
        Assert.Equal("20", health.text);
    }

    [Fact]
    public void ObjectivePausesUntilOkAndPauseResumes()
    {
        Boot();
        Run("MainMenu Game 1", "MainMenu startGame");
        MessageCanvas message = Find<MessageCanvas>("MessageCanvas");
        Assert.True(message.msgPopup.activeSelf);
        Assert.Equal("目标!", message.msgHeading.text);
        Assert.Equal("发现并消灭所有敌人", message.msgDescription.text);
        // Until OK is pressed, the objective popup holds time at scale 0 with the HUD hidden.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(message.HUD.activeSelf);

        Run("MessageCanvas OKButton");
        Assert.False(message.msgPopup.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(message.HUD.activeSelf);

        GameController game = GameController.Instance;
        Run("GameController pauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.pausePanel.activeSelf);
        Assert.False(game.HUD.activeSelf);
        Run("GameController resumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.pausePanel.activeSelf);

        // The weapons button in a level returns to the MainMenu scene with the weapon canvas open.
        Run("MessageCanvas WeaponsButton");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Find<MainMenuNew>("MainMenu").weaponCanvas.activeSelf);
    }

    [Fact]
    public void KillingAllEnemiesWinsPaysAndUnlocksTheNextLevel()
    {
        PlayLevel1();
        // The counter reads 3 \ 3 at once, but the win panel appears only after the 2-second wait.
        Run("Enemy1 Die", "Enemy2 Die", "Enemy3 Die");
        GameController game = GameController.Instance;
        Assert.Equal("3 \\ 3", game.enemiesText.text);
        Assert.False(game.gameWin.activeSelf);

        Run("wait 2");
        Assert.True(game.gameWin.activeSelf);
        Assert.False(game.HUD.activeSelf);
        // EndsWith allows text in front of the amount; the 100 reward also becomes the total and
        // the stored cash.
        Assert.EndsWith("100", game.winCash.text);
        Assert.Equal("100", game.totalCash.text);
        Assert.Equal(100, Prefs.Instance.CurrentCash);
        Assert.False(game.luckPackage.activeSelf);
        Assert.False(game.doubleCash.activeSelf);

        Run("GameController Next");
        MainMenuNew menu = Find<MainMenuNew>("MainMenu");
        Assert.True(menu.levelCanvas.activeSelf);
        // Winning level 1 unlocks Level2 only; Level3 keeps its lock.
        Assert.False(Find<LevelButton>("Level2").locked.gameObject.activeSelf);
        Assert.True(Find<LevelButton>("Level3").locked.gameObject.activeSelf);
        Run("MainMenu Game 2");
        Assert.False(menu.msgPopup.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
    }

    [Fact]
    public void DeathEndsTheGameAfterTwoSecondsAndRestartReloads()
    {
        PlayLevel1();
        GameController game = GameController.Instance;
        // Death at 0 hit points shows game over after 2 seconds: 1.9 is not enough, and another
        // 0.1 reaches it.
        Run("Player HitPoints 0", "wait 1.9");
        Assert.False(game.gameOver.activeSelf);
        Run("wait 0.1");
        Assert.True(game.gameOver.activeSelf);
        Assert.Equal("您已死亡", game.gameOverText.text);
        Assert.False(game.HUD.activeSelf);

        Run("GameController Restart", "wait 1");
        // The controller reference taken before the restart must compare equal to null after the
        // reload, and the new Player is back at 100 hit points.
        Assert.True(game == null);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(100f, Find<FPSPlayer>("Player").HitPoints);

        Run("MessageCanvas OKButton", "GameController Menu");
        Assert.True(Find<MainMenuNew>("MainMenu").menuCanvas.activeSelf);
    }

    [Fact]
    public void OutOfAmmoNeedsAnEmptyMagazineAndNoSpareAmmo()
    {
        PlayLevel1();
        GameController game = GameController.Instance;
        // An empty magazine alone does not end the game while 60 spare rounds remain; both counts
        // must be 0.
        Run("Player/Pistol BulletsLeft 0", "wait 2");
        Assert.False(game.gameOver.activeSelf);
        Run("Player/Pistol Ammo 0", "wait 2");
        Assert.True(game.gameOver.activeSelf);
        Assert.Equal("弹药耗尽", game.gameOverText.text);

        Run("GameController Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TouchControlsDriveJoystickAndButtons()
    {
        PlayLevel1();
        Joystick joystick = Find<Joystick>("Joystick");
        RectTransform knob = GameObject.Find("Joystick/Knob").transform as RectTransform;
        Run("Joystick OnDrag 200,150");
        // The knob offset is 80 times Input (see the clamp test), so an input x of 0.5 puts the
        // knob at 40.
        Assert.Equal(new Vector2(0.5f, 0f), joystick.Input);
        Assert.Equal(new Vector2(40f, 0f), knob.anchoredPosition);
        Run("Joystick OnPointerUp 0,0");
        Assert.Equal(Vector2.zero, joystick.Input);
        Assert.Equal(Vector2.zero, knob.anchoredPosition);
        // Releasing the pointer recentres the knob, zeroes Input and sets the pointer id to -1.
        Assert.Equal(-1, joystick.PointerId);

        ButtonPad pad = Find<ButtonPad>("ButtonPad");
        // The method name is spelled as the component declares it. Unlike the direct call in the
        // frame test, Pressed is already false after Run, while Held lasts until pointer up.
        Run("ButtonPad Button1_OnPinterDown");
        Assert.False(pad.Button1Pressed);
        Assert.True(pad.Button1Held);
        Run("ButtonPad Button1_OnPointerUp");
        Assert.False(pad.Button1Held);
        Run("ButtonPad EnableButton 2,false");
        // Disabling button 2 makes GameObject.Find miss it, and button 3 is untouched.
        Assert.Null(GameObject.Find("ButtonPad/Button2"));
        Assert.NotNull(GameObject.Find("ButtonPad/Button3"));
    }

    [Fact]
    public void JoystickClampsLongDragsToUnitLength()
    {
        PlayLevel1();
        Joystick joystick = Find<Joystick>("Joystick");
        // A press far from the centre is clamped to length 1. Both axes are equal, about 0.7071
        // each, so the knob x is about 56.57, and the event's pointer id 3 is kept.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(450f, 450f), pointerId = 3 });
        Assert.Equal(1f, joystick.Input.magnitude, 4);
        Assert.Equal(joystick.Input.x, joystick.Input.y, 4);
        Assert.Equal(80f * joystick.Input.x, (GameObject.Find("Joystick/Knob").transform as RectTransform).anchoredPosition.x, 4);
        Assert.Equal(3, joystick.PointerId);
    }

    [Fact]
    public void ButtonPadPressIsSeenOnlyDuringItsFrame()
    {
        PlayLevel1();
        ButtonPad pad = Find<ButtonPad>("ButtonPad");
        pad.Button3_OnPinterDown();
        Assert.True(pad.Button3Pressed);
        // Pressed is true only within the frame of the press; one 0.1-second frame clears it,
        // while Held stays.
        Host.Frame(0.1f);
        Assert.False(pad.Button3Pressed);
        Assert.True(pad.Button3Held);
    }

    [Fact]
    public void FpsCounterLabelsFrameTimeAndRate()
    {
        PlayLevel1();
        Run("wait 5");
        // Single requires exactly one label to have been drawn; it must show milliseconds with one
        // decimal and exactly 10 fps.
        Assert.Matches(@"^\d+\.\d ms \(10 fps\)$", Host.Labels.Single());
    }

    [Fact]
    public void JavaCallbackIsReadAndStartSceneReloadsTheLevel()
    {
        PlayLevel1();
        var log = new StringWriter();
        // The stub's Debug writes to standard error, so redirecting it lets the test read the
        // callback log.
        System.Console.SetError(log);
        // With "1#mycallback", the part after # is read as the id and the part before it as the
        // value.
        Run("UnityCallSDK UnityCallAndroidMethodCallback 1#mycallback");
        Assert.Contains("Method Callback id mycallback is 1", log.ToString());

        GameController before = GameController.Instance;
        // StartScene reloads Level1, so the controller taken before no longer compares non-null.
        Run("UnityCallSDK StartScene");
        Assert.True(before == null);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
