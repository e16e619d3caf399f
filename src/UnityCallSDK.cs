/*
 * Bridges the game and a native Android plugin class. The static helpers send a code plus up to
 * two string arguments. The plugin answers by passing code strings to SDKCallU3D, which grants
 * cash, hides panels, revives the player or resumes time. Start asks the plugin for a countdown
 * length and for an interval after which Update pauses the game and sends "106"; the "106" reply
 * sets timeScale back to 1. ReceiveMsg loads text-placement entries from the current activity into
 * the TextureInfo dictionary.
 */
using ChartboostSDK;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnityCallSDK : MonoBehaviour
{
    /// <summary>
    /// Static and shared: it counts down only while starttimer is false, and replies "7" and "57"
    /// set it to time.
    /// </summary>
    public static float timer;//倒计时
    public float time;//倒计时时间
    /// <summary>
    /// True means the countdown is idle; Update sets it back to true once timer reaches 0.
    /// </summary>
    public static bool starttimer = true;
    public static UnityCallSDK Instance;
    public bool getTime;
    public static int enemiesnum;//敌人数量，为了刷新次数为有数量时看广告刷新
    /// <summary>
    /// Seconds of unpaused play collected toward ad50timer; reset to 0 at each pause.
    /// </summary>
    public float ad50time;
    public bool ad50bool;//看广告50秒
    /// <summary>
    /// Pause interval in seconds, from plugin code "106", or 50 when the plugin reports "0".
    /// </summary>
    public int ad50timer;

    public int loadingindex;// loading图  上面看广告赚钱文字动画

    private static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";

    private Action _closeUI;
    private UnityAction _successfulCallback;
    private UnityAction _cancelfulCallback;
    /// <summary>
    /// Keyed by id from ReceiveMsg; the first entry for an id is kept and later duplicates are
    /// skipped.
    /// </summary>
    public Dictionary<string, TextureInfo> TextureInfo = new Dictionary<string, TextureInfo>();

    void Awake()
    {

        // Only the first instance is kept: a later one removes this component and returns before
        // touching U3dPlugin.
        if (Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
        // The static helpers call through this class; if they run before it is set, the call
        // throws inside their try and is only logged.
        U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
        DontDestroyOnLoad(gameObject);
        // The fixed name lets code that looks up or messages a GameObject named "UnityCallSDK"
        // reach this object.
        gameObject.name = "UnityCallSDK";

        //初始化Input Action
        Input.multiTouchEnabled = true;
    }
    void Start()
    {
        if (getTime == false)
        {

            // The reply is "status,value". A status of "1" or "3" takes value as the countdown in
            // seconds, with "0" meaning 120, e.g. "1,90" sets time to 90. If code "57" does not
            // qualify, code "7" is asked the same way.
            string[] f = U3dCallSDKReturnString("57", "57").Split(',');
            if (f[0] == "1" || f[0] == "3")
            {
                if (f[1] != "0")
                {
                    time = float.Parse(f[1]);
                    Debug.Log(timer);
                    getTime = true;
                }
                else
                {
                    time = 120;
                    getTime = true;
                }
            }
            else
            {
                string[] a = U3dCallSDKReturnString("7", "7").Split(',');
                if (a[0] == "1" || a[0] == "3")
                {
                    if (a[1] != "0")
                    {
                        time = float.Parse(a[1]);
                        Debug.Log(timer);
                        getTime = true;
                    }
                    else
                    {
                        time = 120;
                        getTime = true;
                    }
                }
            }
        }
        // Code "106" uses the same format. Status "1" or "3" turns on the periodic pause, with
        // value as the seconds between pauses; any other status turns it off.
        string[] c = U3dCallSDKReturnString("106", "106").Split(',');
        if (c[0] == "1" || c[0] == "3")
        {
            ad50bool = true;
            if (c[1] == "0")
            {
                ad50timer = 50;
            }
            else
            {
                ad50timer = int.Parse(c[1]);
            }

        }
        else
        {
            ad50bool = false;
        }
    }
    void Update()
    {
        if (starttimer == false)
        {
            // The timer is not clamped and can end slightly below 0; the check below then marks it
            // idle.
            if (timer > 0)//重置减少
            {
                timer -= Time.deltaTime;
            }
        }
        if (timer <= 0)
        {
            starttimer = true;
        }
        if (ad50bool == true)
        {
            // Paused time does not count, so the interval measures play time. The pause set below
            // also stops this from accumulating until the "106" reply restores timeScale.
            if (Time.timeScale != 0)
            {
                ad50time += Time.deltaTime;
                if (ad50time >= ad50timer)
                {
                    Time.timeScale = 0;
                    U3dCallSDK("106", "106");
                    ad50time = 0;
                }
            }
        }
    }

    /// <summary>
    /// 调用sdk方法
    /// </summary>
    /// <param name="funcName">功能名称</param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        Debug.Log("dev-------------U3dCallSDK()");
        // Any exception from the native call, including U3dPlugin being null, is caught and only
        // logged.
        try
        {
            // Packed as in U3dCallSDKReturnString: one or two arguments as strings, else "strNull".
            string st1 = obj != null && (obj.Length == 1 || obj.Length == 2) ? obj[0].ToString() : "strNull";
            string st2 = obj != null && obj.Length == 2 ? obj[1].ToString() : "strNull";
            U3dPlugin.CallStatic("U3dCallIOS", funcName, st1, st2);
        }
        catch (Exception)
        {
            Debug.Log("not find func");
        }
    }

    /// <summary>
    /// Packs arguments the same way as U3dCallSDK; a null list or any count other than 1 or 2 sends
    /// "strNull" for both. For example ("57", "57") sends "57", "57", "strNull". It returns the
    /// plugin's string, or an empty string if the call throws.
    /// </summary>
    public static string U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        string s;
        try
        {
            Debug.Log(funcName);
            Debug.Log("dev---1---" + funcName);
            string st1 = "strNull";
            string st2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                st1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                st1 = obj[0].ToString();
                st2 = obj[1].ToString();
            }

            Debug.Log("dev---2---" + st1 + st2);
            s = U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, st1, st2);
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            s = string.Empty;
        }

        Debug.Log("dev---3---" + s);
        return s;
    }


    public void CallU3d2Sdk(Action closeUI, string funcName)
    {
        // Kept so the "113" reply can run it, or CloseUI after 10 s if that reply never comes.
        _closeUI = closeUI;
        // Invoke finds CloseUI by name, so that method must keep its name. The "113" reply calls
        // CancelInvoke, which also cancels any other pending Invoke on this component.
        Invoke("CloseUI", 10f);
        U3dCallSDK(funcName, funcName);
    }

    void CloseUI()
    {
        _closeUI();
    }

    /// <summary>
    /// Receives reply codes from the plugin. Codes "2" and "4" query the plugin again: status "2"
    /// or "3" grants 500 cash, status "1" grants 50, and any other status grants nothing. Most
    /// other codes grant a fixed amount and hide UI found by name path, so those objects must exist
    /// under those names. "7" and "57" also start the countdown from time.
    /// </summary>
    public void SDKCallU3D(string s)
    {
        switch (s)
        {
            case "1": //播放激励视频成功
                GameController.Instance.Relive();
                break;
            case "2": //钞票两倍
                    string[] a = U3dCallSDKReturnString("2", "2").Split(',');
                    if (a[0] == "2" || a[0] == "3")
                    {
                        Prefs.Instance.CurrentCash += 500;
                        GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("LoginPanel").gameObject.SetActive(false);
                    }
                    if (a[0] == "1")
                    {
                        Prefs.Instance.CurrentCash += 50;
                        GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("LoginPanel").gameObject.SetActive(false);
                    }
                break;
            case "4": //幸运礼包
                    string[] b = U3dCallSDKReturnString("4", "4").Split(',');
                    if (b[0] == "2" || b[0] == "3")
                    {
                        Prefs.Instance.CurrentCash += 500;
                        GameObject.Find("GameController").GetComponent<GameController>().luckPackage.SetActive(false);
                    }
                    if (b[0] == "1")
                    {
                        Prefs.Instance.CurrentCash += 50;
                        GameObject.Find("GameController").GetComponent<GameController>().luckPackage.SetActive(false);
                    }
                break;
            case "6"://胜利看广告双倍返现
                GameObject.Find("GameController").GetComponent<GameController>().winCash.text = "钞票 奖励 \t\t\t\t\t" + 60;
                Prefs.Instance.CurrentCash += 30;
                GameController.Instance.doubleCash.SetActive(false);
                break;
            case "7"://收益卡返现
                Prefs.Instance.CurrentCash += 50;
                GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("upperStrip").transform.Find("Button").GetComponent<CoinAD>().CoinUI.SetActive(false);
                starttimer = false;
                timer = time;
                break;
            case "51": //看广告复活
                GameController.Instance.Relive();
                break;
            case "52": //钞票两倍
                Prefs.Instance.CurrentCash += 50;
                GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("LoginPanel").gameObject.SetActive(false);
                break;
            case "54"://幸运礼包
                Prefs.Instance.CurrentCash += 50;
                GameObject.Find("GameController").GetComponent<GameController>().luckPackage.SetActive(false);
                break;
            case "56"://胜利看广告双倍返现
                GameObject.Find("GameController").GetComponent<GameController>().winCash.text = "钞票 奖励 \t\t\t\t\t" + 60;
                Prefs.Instance.CurrentCash += 30;
                GameController.Instance.doubleCash.SetActive(false);
                break;
            case "57"://收益卡返现
                Prefs.Instance.CurrentCash += 50;
                GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("upperStrip").transform.Find("Button").GetComponent<CoinAD>().CoinUI.SetActive(false);
                starttimer = false;
                timer = time;
                break;
            case "113": //横幅关闭
                CancelInvoke();
                _closeUI();
                break;
            case "15"://插屏关闭
                Time.timeScale =1;
                break;
            case "106":
                Time.timeScale = 1f;
                break;
        }
        // Checked after the switch: "102" asks the plugin about code "109" and then calls it when
        // the status is "0" or "1".
        if (s == "102")
        {
            string[] a = U3dCallSDKReturnString("109", "109").Split(',');
            if (a[0] == "0" || a[0] == "1")
            {
                U3dCallSDK("109", "109");
            }
        }
        if (s == "115")
        {
            Time.timeScale = 1f;
        }
    }


    /// <summary>
    /// unity调用android方法
    /// </summary>
    /// <param name="methodName"></param>
    /// <param name="cancelCallback"></param>
    /// <param name="args"></param>
    public void UnityCallAndroidMethod(string methodName, UnityAction successfulCallback, UnityAction cancelCallback, params object[] args)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (successfulCallback != null)
                successfulCallback();
        }
        else
        {
            if (successfulCallback != null)
                successfulCallback();
        }
    }

    /// <summary>
    /// 安卓原生代码回调unity方法
    /// </summary>
    /// <param name="content">content中第一个字符串#以后为编号,比如回调方法1#mycallback</param>
    public void UnityCallAndroidMethodCallback(string content)
    {
        // content is "code#tag", e.g. "1#mycallback" gives code "1". Code "1" runs the success
        // callback and any other code runs the cancel one. Both are then cleared, so each stored
        // callback runs at most once.
        string[] results = content.Split(new char[] { '#' });
        string code = results[0];
        string tag = results[1];

        Debug.Log(string.Format("Method Callback id {0} is {1}", tag, code));

        if (code == "1")
        {
            if (_successfulCallback != null)
                _successfulCallback();
        }
        else
        {
            if (_cancelfulCallback != null)
                _cancelfulCallback();
        }

        _successfulCallback = null;
        _cancelfulCallback = null;
    }
    public void StartScene()
    {
        GameObject.Find("GameController").GetComponent<GameController>().startScene();
    }
    public void ReceiveMsg(string msg)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                Debug.Log("导入图片位置信息开始。");

                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        Debug.Log("导入图片位置信息进行中。");
                        string result = jo.Call<String>("GetInfo");
                        Debug.Log("导入图片位置信息执行Android方法结束。");

                        Debug.Log(result);
                        // The reply has nine '@'-separated sections: ids, x, y, text, text size,
                        // alpha, red, green and blue. Each is a '#'-separated list aligned by
                        // index, so ids "a#b" with xs "10#20" gives entry a at x 10. A parse or
                        // index error is caught and logged, and entries added before it stay.
                        string[] textures = result.Split('@');
                        string[] ids = textures[0].Split('#');
                        string[] xs = textures[1].Split('#');
                        string[] ys = textures[2].Split('#');
                        string[] texts = textures[3].Split('#');
                        string[] textSizes = textures[4].Split('#');
                        string[] alphas = textures[5].Split('#');
                        string[] reds = textures[6].Split('#');
                        string[] greens = textures[7].Split('#');
                        string[] blues = textures[8].Split('#');

                        for (int i = 0; i < ids.Length; i++)
                        {
                            if (TextureInfo.ContainsKey(ids[i]) == false)
                            {
                                TextureInfo.Add(ids[i], new TextureInfo(ids[i], xs[i], ys[i], texts[i], textSizes[i], alphas[i], reds[i], greens[i], blues[i]));
                            }
                        }

                        Debug.Log("导入图片位置信息结束。");
                        Debug.Log("result = " + result);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }


        }
    }




    public static void callAndroid()
    {
    }
}
/// <summary>
/// The parsed form of one ReceiveMsg entry: id, position, text, size and colour.
/// </summary>
public class TextureInfo
{
    public string Id;
    public Vector2 Pos;
    public string Text;
    public float Textsize;
    public Color Color;

    /// <summary>
    /// Parsing uses invariant culture, so "1.5" reads the same in every locale. Colour channels are
    /// 0–255 scaled to 0–1, e.g. "255" gives 1.0 and "128" about 0.502. touming supplies the fourth
    /// Color argument, alpha.
    /// </summary>
    public TextureInfo(string id, string x, string y, string text, string textsize, string touming, string r, string g, string b)
    {
        Id = id;
        Pos = new Vector2(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture));
        Text = text;
        Textsize = float.Parse(textsize, CultureInfo.InvariantCulture);
        Color = new Color(float.Parse(r, CultureInfo.InvariantCulture) / 255f, float.Parse(g, CultureInfo.InvariantCulture) / 255f, float.Parse(b, CultureInfo.InvariantCulture) / 255f, float.Parse(touming, CultureInfo.InvariantCulture) / 255f);
    }
}
