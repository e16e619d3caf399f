/*
 * Keeps one persistent AdmobManager across scenes and exposes it through Instance. Start runs
 * Initialize and then RequestInterstitial once. ShowInterstitial logs and then calls
 * RequestInterstitial again, which reads the Android unit id, calls CleanInterstitial and logs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdmobManager : MonoBehaviour
{

    private static AdmobManager instance = null;
    [SerializeField]
    string androidAppId;
    [SerializeField]
    string androidInterstitialId;
    [SerializeField]
    string iosAppId;
    [SerializeField]
    string iosInterstitialId;

    private AdmobManager() { }

    public static AdmobManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // The first Awake stores itself as instance; a later copy destroys its own GameObject so
        // Instance keeps pointing at the first.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Initialize();
        RequestInterstitial();
    }

    void Initialize()
    {

        string appId = androidAppId;
    }
    // 请求全屏广告
    void RequestInterstitial()
    {
        string adUnitId = androidInterstitialId;
        CleanInterstitial();
        Debug.Log("Inter Request");
    }
    // 显示全屏广告
    public void ShowInterstitial()
    {
        Debug.Log("Inter Show");
        RequestInterstitial();
    }

    // 清除广告
    void CleanInterstitial()
    {
    }
}
