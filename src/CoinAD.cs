/*
 * Drives a coin-reward panel from codes returned by UnityCallSDK. Start decides whether the phone
 * object and this button are shown. Update prints UnityCallSDK.timer as minutes and seconds, and
 * enables Getcoin while UnityCallSDK.starttimer is set. ClickCoin opens CoinUI with either the
 * video or the plain ad panel. GetCoin and callUnity both add 50 cash, close the panel and clear
 * starttimer, and GetCoin also calls buy on the Android activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinAD : MonoBehaviour
{

    public GameObject CoinUI;
    public Text time;
    public Button Getcoin;
    public GameObject tel;
    public GameObject AD;
    public GameObject VideoAD;

    // Use this for initialization
    void Start()
    {
        //电话
        tel.gameObject.SetActive(false);
        // Only the first comma-separated field of the reply to code "100" is checked; "2" or "3"
        // shows the phone object, and any other value keeps it hidden.
        string[] resultBtnMore = UnityCallSDK.U3dCallSDKReturnString("100", new string[] { "100" }).Split(',');
        if (resultBtnMore[0] == "2" || resultBtnMore[0] == "3")
        {
            tel.gameObject.SetActive(true);
        }
        else
        {
            tel.gameObject.SetActive(false);
        }

        CoinUI.SetActive(false);
        string[] resultCoin = UnityCallSDK.U3dCallSDKReturnString("57", new string[] { "57" }).Split(',');
        // This button hides itself only when code "57" starts with "0" or "2" and code "7" also
        // starts with "0" or "2".
        if (resultCoin[0] == "0" || resultCoin[0] == "2")
        {
            bool hide = UnityCallSDK.U3dCallSDKReturnString("7", new string[] { "7" }).Split(',')[0] == "0";
            if (!hide)
            {
                hide = UnityCallSDK.U3dCallSDKReturnString("7", new string[] { "7" }).Split(',')[0] == "2";
            }
            if (hide)
            {
                gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Example: a timer of 125.7 truncates to 125, giving 2 and 5, which d2 pads to "02:05".
        time.text = string.Format("{0:d2}:{1:d2}", (int)UnityCallSDK.timer / 60, (int)UnityCallSDK.timer % 60);
        if (UnityCallSDK.starttimer)
        {
            Getcoin.interactable = true;
        }
        else
        {
            Getcoin.interactable = false;
        }
        // Escape or Home calls onQuit on the current Android activity, found through the
        // UnityPlayer class.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call<string>("onQuit", 0);
        }
    }
    public void ClickCoin()
    {
        Debug.Log("dbg---------ClickCoin");
        CoinUI.SetActive(true);
        string[] resultCoin = UnityCallSDK.U3dCallSDKReturnString("57", new string[] { "57" }).Split(',');
        // A first field of "1" or "3" shows VideoAD and hides AD; any other value does the
        // reverse.
        if (resultCoin[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("57", new string[] { "57" }).Split(',')[0] == "3")
        {
            VideoAD.SetActive(true);
            AD.SetActive(false);
        }
        else
        {
            VideoAD.SetActive(false);
            AD.SetActive(true);
        }
    }
    public void GetCoin()
    {
        Debug.Log("dbg----------GetCoin");
        Prefs.Instance.CurrentCash = Prefs.Instance.CurrentCash + 50;
        // Closes the panel on the CoinAD at SettingsCanvas/bg/upperStrip/Button, not on this
        // component. If any step of that path is missing, Find returns null and the next access
        // throws.
        GameObject settingsCanvas = GameObject.Find("SettingsCanvas");
        Transform bg = settingsCanvas.transform.Find("bg");
        Transform upperStrip = bg.transform.Find("upperStrip");
        Transform btn = upperStrip.transform.Find("Button");

        CoinAD c = btn.GetComponent<CoinAD>();
        c.CoinUI.SetActive(false);
        // With starttimer cleared, the next Update disables Getcoin until the flag is set again.
        UnityCallSDK.starttimer = false;
        var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call<string>("buy", 0);
    }
    public void GetVideoCoin()
    {
        Debug.Log("dbg----------GetVideoCoin");
        UnityCallSDK.U3dCallSDK("57", new string[] { "购买道具" });
    }
    public static void callAndroid()
    {
        var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call<string>("buy", 0);
    }
    /// <summary>
    /// Static, so it can be called without a CoinAD instance; it repeats GetCoin's credit and close
    /// steps but makes no buy call.
    /// </summary>
    public static void callUnity(string s)
    {
        Debug.Log("dbg------CoinAD-----callUnity--");
        Prefs.Instance.CurrentCash = Prefs.Instance.CurrentCash + 50;
        GameObject settingsCanvas = GameObject.Find("SettingsCanvas");
        Transform bg = settingsCanvas.transform.Find("bg");
        Transform upperStrip = bg.transform.Find("upperStrip");
        Transform btn = upperStrip.transform.Find("Button");
        CoinAD c = btn.GetComponent<CoinAD>();
        c.CoinUI.SetActive(false);
        UnityCallSDK.starttimer = false;
    }
}
