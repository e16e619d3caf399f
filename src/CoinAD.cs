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
        string abc = "100";
        string[] userIDArray;
        object[] _param;
        _param = new string[] { "100" };
        // The SDK returns a comma-separated string; only the first field is read. An empty reply
        // yields one empty field, which hides the phone button.
        string a = UnityCallSDK.U3dCallSDKReturnString(abc, _param);
        userIDArray = a.Split(',');
        if (userIDArray[0] == "2" || userIDArray[0] == "3")
        {
            tel.gameObject.SetActive(true);
        }
        else
        {
            tel.gameObject.SetActive(false);
        }

        // The coin panel starts closed so it only appears through ClickCoin.
        CoinUI.SetActive(false);
        string abc2 = "57";
        string[] userIDArray2;
        object[] _param2;
        _param2 = new string[] { "57" };
        string a2 = UnityCallSDK.U3dCallSDKReturnString(abc2, _param2);
        userIDArray2 = a2.Split(',');
        // The whole coin button is hidden only when flag 57 is 0 or 2 and a query of 7 returns 0
        // or 2.
        if (userIDArray2[0] == "0" || userIDArray2[0] == "2")
        {
            string number = "7";
            object[] param1;
            param1 = new string[] { "7" };
            string b1 = UnityCallSDK.U3dCallSDKReturnString(number, param1);
            string numberArray1 = b1.Split(',')[0];
            bool hide = numberArray1 == "0";
            // Query 7 is made again only when the first reply was not 0.
            if (!hide)
            {
                string number2 = "7";
                object[] param2;
                param2 = new string[] { "7" };
                string b2 = UnityCallSDK.U3dCallSDKReturnString(number2, param2);
                string numberArray2 = b2.Split(',')[0];
                hide = numberArray2 == "2";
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
        // The countdown is shown as minutes and seconds, e.g. a timer of 125 shows "02:05".
        time.text = string.Format("{0:d2}:{1:d2}", (int)UnityCallSDK.timer / 60, (int)UnityCallSDK.timer % 60);
        // The coin button can only be pressed while the SDK timer is running.
        if (UnityCallSDK.starttimer)
        {
            Getcoin.interactable = true;
        }
        else
        {
            Getcoin.interactable = false;
        }
        // Back or Home hands quitting to the Android activity's onQuit.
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
        string abc = "57";
        string[] userIDArray;
        object[] _param;
        _param = new string[] { "57" };
        string a = UnityCallSDK.U3dCallSDKReturnString(abc, _param);
        userIDArray = a.Split(',');
        // Flag 57 at 1 or 3 selects the video offer; any other value shows the regular ad panel.
        if (userIDArray[0] == "1" || UnityCallSDK.U3dCallSDKReturnString(abc, _param).Split(',')[0] == "3")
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
    /// <summary>
    /// Adds 50 cash, closes the panel on the settings canvas button's CoinAD and stops the timer,
    /// then asks the activity to buy. The lookups expect SettingsCanvas/bg/upperStrip/Button to
    /// exist.
    /// </summary>
    public void GetCoin()
    {
        Debug.Log("dbg----------GetCoin");
        Prefs.Instance.CurrentCash = Prefs.Instance.CurrentCash + 50;
        GameObject ks = GameObject.Find("SettingsCanvas");
        Transform bga = ks.transform.Find("bg");
        Transform upperStrip = bga.transform.Find("upperStrip");
        Transform btn = upperStrip.transform.Find("Button");

        CoinAD c = btn.GetComponent<CoinAD>();
        c.CoinUI.SetActive(false);
        UnityCallSDK.starttimer = false;
        var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call<string>("buy", 0);
    }
    public void GetVideoCoin()
    {
        Debug.Log("dbg----------GetVideoCoin");
        string abc = "57";
        object[] _param;
        _param = new string[] { "购买道具" };
        UnityCallSDK.U3dCallSDK(abc, _param);
    }
    public static void callAndroid()
    {
        var androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call<string>("buy", 0);
    }
    /// <summary>
    /// Called from the Android side and grants the same 50 cash and closes the same panel as
    /// GetCoin, but without calling buy again.
    /// </summary>
    public static void callUnity(string s)
    {
        Debug.Log("dbg------CoinAD-----callUnity--");
        Prefs.Instance.CurrentCash = Prefs.Instance.CurrentCash + 50;
        GameObject ks = GameObject.Find("SettingsCanvas");
        Transform bga = ks.transform.Find("bg");
        Transform upperStrip = bga.transform.Find("upperStrip");
        Transform btn = upperStrip.transform.Find("Button");
        CoinAD c = btn.GetComponent<CoinAD>();
        c.CoinUI.SetActive(false);
        UnityCallSDK.starttimer = false;
    }
}
