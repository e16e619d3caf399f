/*
 * Stores a sound on/off choice in PlayerPrefs under "isVolumeOff" (0 for on, 1 for off). It
 * applies that choice to the global AudioListener.volume and updates a label and icon to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleVolume : MonoBehaviour
{
    public bool isText;
    public Text SoundTxt;
    public Image SoundImg;
    public Sprite volumeOff;
    public Sprite volumeOn;

    string isVolumeOff = "isVolumeOff";

    public static bool mute = false;

    // Use this for initialization
    void Start ()
    {
        // A missing key reads as 0, so sound starts on for a new install or after
        // MainMenuNew.DeletePrefs.
        if (PlayerPrefs.GetInt(isVolumeOff, 0) == 0)
        {
            AudioListener.volume = 1;
            SoundTxt.text = "开";
            SoundImg.sprite = volumeOn;
        }
        else
        {
            AudioListener.volume = 0;
            SoundTxt.text = "关";
            SoundImg.sprite = volumeOff;
        }
    }

    public void toggleVolume ()
    {
        // Only a stored 1 counts as off here; any other value is switched to off.
        if (PlayerPrefs.GetInt(isVolumeOff, 0) == 1)
        {
            PlayerPrefs.SetInt(isVolumeOff, 0);
            AudioListener.volume = 1;
            SoundTxt.text = "开";
            SoundImg.sprite = volumeOn;
        }
        else
        {
            PlayerPrefs.SetInt(isVolumeOff, 1);
            AudioListener.volume = 0;
            SoundTxt.text = "关";
            SoundImg.sprite = volumeOff;
        }
    }
}
