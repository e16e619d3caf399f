/*
 * Shows a level's objective popup as the scene starts and pauses play until the popup is
 * dismissed. Pausing sets Time.timeScale to 0 and hides the HUD, and OKButton reverses both.
 * WeaponsButton restores time and loads scene 0 with MainMenuNew.isWeaponPressed set, so the menu
 * opens on its weapon canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MessageCanvas : MonoBehaviour
{
    public string heading = "目标!";
    public string description = "发现并消灭所有敌人";

    [Header("Pop up Windows")]
    public GameObject HUD;
    public GameObject msgPopup;
    public Text msgHeading;
    public Text msgDescription;

    // Use this for initialization
    void Start()
    {
        showPopMsg(heading, description);
        pauseGame();
    }

    public void OKButton()
    {
        SoundController.Sound.Click();
        msgPopup.SetActive(false);
        resumeGame();
    }

    public void WeaponsButton()
    {
        SoundController.Sound.Click();
        msgPopup.SetActive(false);
        MainMenuNew.isWeaponPressed = true;
        // timeScale is global and survives the load, so it is restored before leaving.
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }

    void showPopMsg(string heading, string description)
    {
        msgHeading.text = heading;
        msgDescription.text = description;
        msgPopup.SetActive(true);
    }
    public void pauseGame()
    {
        Time.timeScale = 0;
        HUD.SetActive(false);
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        HUD.SetActive(true);
    }
}
