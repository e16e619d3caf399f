using UnityEngine;

/// <summary>
/// Plays the button click. The first instance survives scene loads; any later copy destroys its
/// own GameObject.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Sound;

    public AudioSource source;
    public AudioClip clickClip;

    void Awake()
    {
        if (Sound == null)
        {
            Sound = this;
        }
        else if (Sound != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Click()
    {
        source.PlayOneShot(clickClip);
    }
}
