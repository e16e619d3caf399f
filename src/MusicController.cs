using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Background music. The first instance survives scene loads; any later copy destroys its own
/// GameObject. The on/off choice is kept in PlayerPrefs like ToggleVolume's, where a stored 1 means
/// off, and is shown on musicTxt and MusicImg, which MainMenuNew hands over on each menu start.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController Music;

    public AudioSource source;
    public AudioClip menuClip;
    public float menuVolume = 1f;
    public float levelVolume = 0.3f;

    public Text musicTxt;
    public Image MusicImg;
    public Sprite musicOff;
    public Sprite musicOn;

    string isMusicOff = "isMusicOff";

    void Awake()
    {
        if (Music == null)
        {
            Music = this;
        }
        else if (Music != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void BG_menu()
    {
        source.clip = menuClip;
        source.mute = PlayerPrefs.GetInt(isMusicOff, 0) == 1;
        source.Play();
    }

    public void fullVolume()
    {
        source.volume = menuVolume;
    }

    // Quieter while a level plays.
    public void lowVolume()
    {
        source.volume = levelVolume;
    }

    public void changeState()
    {
        if (PlayerPrefs.GetInt(isMusicOff, 0) == 1)
        {
            PlayerPrefs.SetInt(isMusicOff, 0);
            source.mute = false;
            musicTxt.text = "开";
            MusicImg.sprite = musicOn;
        }
        else
        {
            PlayerPrefs.SetInt(isMusicOff, 1);
            source.mute = true;
            musicTxt.text = "关";
            MusicImg.sprite = musicOff;
        }
    }
}
