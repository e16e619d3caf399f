using UnityEngine;

public class DoubleCash : MonoBehaviour
{

    public GameObject ad;
    public GameObject adVideo;
    // Use this for initialization
    void Start()
    {
        string abc = "56";
        string[] userIDArray;
        object[] _param;
        _param = new string[] { "56" };
        string a = UnityCallSDK.U3dCallSDKReturnString(abc, _param);
        userIDArray = a.Split(',');

        // Flag 56 at 1 or 3 shows the video button; otherwise the regular ad button is shown.
        if (userIDArray[0] == "1" || UnityCallSDK.U3dCallSDKReturnString(abc, _param).Split(',')[0] == "3")
        {
            adVideo.SetActive(true);
            ad.SetActive(false);
        }
        else
        {
            adVideo.SetActive(false);
            ad.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Uses SDK call 6, while the video option below uses 56, the same code that chose which button
    /// to show.
    /// </summary>
    public void GetDoubleCash()
    {
        string abc = "6";
        object[] _param;
        _param = new string[] { "购买道具" };
        UnityCallSDK.U3dCallSDK(abc, _param);
    }
    public void GetVideoDoubleCash()
    {
        string abc = "56";
        object[] _param;
        _param = new string[] { "购买道具" };
        UnityCallSDK.U3dCallSDK(abc, _param);
    }
}
