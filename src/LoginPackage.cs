/*
 * Shows or hides a package panel once per app session, arranging its children from the SDK's
 * replies to code "52" and then code "2". GetPackage sends a purchase request for one of those two
 * codes.
 */
using UnityEngine;

public class LoginPackage : MonoBehaviour {

    /// <summary>
    /// Static, so it survives scene loads: only the first Start in a session evaluates the panel,
    /// and later ones hide it.
    /// </summary>
    public static bool setactive = true;

    public GameObject jifei;
    public GameObject ad;
    public GameObject price;
    public GameObject adVideo;


    // Use this for initialization
    void Start()
    {
        if (setactive)
        {
            // "1" or "3" shows ad and adVideo and hides jifei and price.
            if (UnityCallSDK.U3dCallSDKReturnString("52", new string[] { "52" }).Split(new char[] { ',' })[0] == "1" ||
                UnityCallSDK.U3dCallSDKReturnString("52", new string[] { "52" }).Split(new char[] { ',' })[0] == "3")
            {
                jifei.SetActive(false);
                ad.SetActive(true);
                price.SetActive(false);
                adVideo.SetActive(true);

            }
            else
            {
                string m1 = UnityCallSDK.U3dCallSDKReturnString("2", new string[] { "2" });
                // Code "2" replying "1" shows only ad, and "2" or "3" shows jifei and price; "0"
                // or any other reply hides the whole panel.
                if (m1.Split(new char[] { ',' })[0] == "0")
                {
                    this.gameObject.SetActive(false);
                }
                else if (m1.Split(new char[] { ',' })[0] == "1")
                {
                    jifei.SetActive(false);
                    ad.SetActive(true);
                    price.SetActive(false);
                    adVideo.SetActive(false);
                }
                else if (m1.Split(new char[] { ',' })[0] == "2" ||
                  m1.Split(new char[] { ',' })[0] == "3")
                {
                    jifei.SetActive(true);
                    ad.SetActive(false);
                    price.SetActive(true);
                    adVideo.SetActive(false);
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
            // Cleared even when the panel was hidden above.
            setactive = false;
        }
        else
        {
            this.gameObject.SetActive(false);
            setactive = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GetPackage()
    {
        // The same "52" test as Start chooses which code receives the request.
        if (UnityCallSDK.U3dCallSDKReturnString("52", new string[] { "52" }).Split(new char[] { ',' })[0] == "1" ||
        UnityCallSDK.U3dCallSDKReturnString("52", new string[] { "52" }).Split(new char[] { ',' })[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("52", new string[] { "购买道具" });
        }
        else
        {
            UnityCallSDK.U3dCallSDK("2", new string[] { "购买道具" });
        }
    }
}
