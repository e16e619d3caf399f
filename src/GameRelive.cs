/*
 * Picks which one of four objects on a relive panel is active, from the first comma-separated
 * field of UnityCallSDK's reply to code "51" and, failing that, to code "1". The choice is made in
 * Start and again on every OnEnable. Two button handlers send the purchase request for code "1" or
 * code "51".
 */
using UnityEngine;

public class GameRelive : MonoBehaviour {

    public GameObject jifeiBai;
    public GameObject ad;
    public GameObject jifeiHei;
    public GameObject adVideo;


    // Use this for initialization
    void Start()
    {
        // "1" or "3" here shows only adVideo and skips the code "1" checks.
        if (UnityCallSDK.U3dCallSDKReturnString("51", new string[] { "51" }).Split(new char[] { ',' })[0] == "1" ||
            UnityCallSDK.U3dCallSDKReturnString("51", new string[] { "51" }).Split(new char[] { ',' })[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(true);

        }
        else
        {
            // Code "1" replying "2" or "3" shows only jifeiHei, "1" shows only ad and "0" shows
            // only jifeiBai. Any other reply leaves all four objects as they were.
            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "2"
              || UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "3")
            {
                jifeiBai.SetActive(false);
                jifeiHei.SetActive(true);
                ad.SetActive(false);
                adVideo.SetActive(false);

            }

            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "1")
            {
                jifeiBai.SetActive(false);
                jifeiHei.SetActive(false);
                ad.SetActive(true);
                adVideo.SetActive(false);
            }
            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "0")
            {
                jifeiBai.SetActive(true);
                jifeiHei.SetActive(false);
                ad.SetActive(false);
                adVideo.SetActive(false);

            }
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so the panel is evaluated twice then;
    /// on later activations only this method runs.
    /// </summary>
    void OnEnable()
    {
        if (UnityCallSDK.U3dCallSDKReturnString("51", new string[] { "51" }).Split(new char[] { ',' })[0] == "1" ||
            UnityCallSDK.U3dCallSDKReturnString("51", new string[] { "51" }).Split(new char[] { ',' })[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(true);

        }
        else
        {
            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "2"
              || UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "3")
            {
                jifeiBai.SetActive(false);
                jifeiHei.SetActive(true);
                ad.SetActive(false);
                adVideo.SetActive(false);

            }

            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "1")
            {
                jifeiBai.SetActive(false);
                jifeiHei.SetActive(false);
                ad.SetActive(true);
                adVideo.SetActive(false);
            }
            if (UnityCallSDK.U3dCallSDKReturnString("1", new string[] { "1" }).Split(new char[] { ',' })[0] == "0")
            {
                jifeiBai.SetActive(true);
                jifeiHei.SetActive(false);
                ad.SetActive(false);
                adVideo.SetActive(false);

            }
        }
    }

    public void GetRelive()
    {
        // Sends code "1" with a label string as its argument.
        UnityCallSDK.U3dCallSDK("1", new string[] { "购买道具" });
        Debug.Log("miroro----GameRelive-----GameRelive-");
    }

    public void GetVideoRelive()
    {
        // Same request, sent for code "51".
        UnityCallSDK.U3dCallSDK("51", new string[] { "购买道具" });
        Debug.Log("miroro----GameRelive-----GetVideoRelive-");
    }
}
