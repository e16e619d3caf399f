/*
 * Shows either the video or the plain double-cash button, chosen from the first field of the reply
 * to code "56" ("1" or "3" picks video). Each button sends its own code to UnityCallSDK.
 */
using UnityEngine;

public class DoubleCash : MonoBehaviour
{

    public GameObject ad;
    public GameObject adVideo;
    // Use this for initialization
    void Start()
    {
        string[] result = UnityCallSDK.U3dCallSDKReturnString("56", new string[] { "56" }).Split(',');

        if (result[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("56", new string[] { "56" }).Split(',')[0] == "3")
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
    public void GetDoubleCash()
    {
        // The plain button sends code "6", while the video button sends "56".
        UnityCallSDK.U3dCallSDK("6", new string[] { "购买道具" });
    }
    public void GetVideoDoubleCash()
    {
        UnityCallSDK.U3dCallSDK("56", new string[] { "购买道具" });
    }
}
