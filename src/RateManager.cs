/*
 * Keeps a single RateManager and decides when the rating popup appears. On any game after the
 * first, Start schedules ShowRateUsIfNeeded 1.5 seconds later. That method does nothing once the
 * player has rated; otherwise it counts plays in Prefs and, on reaching showRateUsAfter, resets
 * the count and spawns a popup whose buttons call the two handlers here.
 */
using UnityEngine;

public class RateManager : MonoBehaviour
{
    [SerializeField]
    GameObject rateUsCanvasPrefab;
    [SerializeField]
    GameObject rateUs;
    [SerializeField]
    static int showRateUsAfter; //how many times user plays the game then shows the rate us popup

    static RateManager instance = null;

    RateManager() { }

    public static RateManager Instance { get { return instance; } }

    public bool IsRatePopupVisible { get; set; }

    void Awake()
    {
        // The first instance wins; any later one destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
        } else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Invoke finds the method by its name string, so renaming ShowRateUsIfNeeded breaks this
        // call without a compile error.
        if (!Prefs.Instance.IsFirstGame)
            Invoke("ShowRateUsIfNeeded", 1.5f);
        else
        {
            Prefs.Instance.IsFirstGame = false;
            showRateUsAfter++;
        }
    }

    public void OpenRatingPage()
    {
        string url = string.Empty;
        url = "https://play.google.com/store/apps/details?id=" + Application.identifier;

        Application.OpenURL(url);
    }

	public void RatePopupYesBtn_OnClick()
	{
        SoundController.Sound.Click();
        // Open Ratign Page
        OpenRatingPage();
        Prefs.Instance.IsRateDone = true;

		// Hide Popup
		RateUsHandler.Instance.Hide();
	}
	
	public void RatePopupLaterBtn_OnClick()
	{
        SoundController.Sound.Click();
        // Hide Popup
        RateUsHandler.Instance.Hide();
    }
	
	void ShowRateUsIfNeeded()
    {
        if (Prefs.Instance.IsRateDone)
            return;

        Prefs.Instance.RateUsCounter++;
        // Example: with a threshold of 3 and no rating yet, the popup appears on the third check
        // and the counter restarts at 0.
        if (Prefs.Instance.RateUsCounter >= showRateUsAfter)
        {
            Prefs.Instance.RateUsCounter = 0;
            rateUs = Instantiate(rateUsCanvasPrefab);
            rateUs.SetActive(true);
            RateUsHandler handler = rateUs.GetComponentInChildren<RateUsHandler>();
            handler.Initialize();
            handler.Show();
        }
    }
}
