/*
 * Arranges a package panel's four children from the SDK's replies to code "54" and then code "4",
 * both on Start and on every OnEnable. The panel is hidden when code "4" gives "0" or an unknown
 * value. GetPackage sends the purchase request for whichever code the "54" reply selects.
 */
using UnityEngine;

public class LuckyPackage : MonoBehaviour {

    public GameObject jifei;
    public GameObject ad;
    public GameObject price;
    public GameObject adVideo;

    // Use this for initialization
    void Start () {
        // "1" or "3" shows ad and adVideo and skips the code "4" checks.
        if (UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "1" ||
            UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "3")
        {
            jifei.SetActive(false);
            ad.SetActive(true);
            price.SetActive(false);
            adVideo.SetActive(true);

        }
        else
        {
            // Here "1" shows ad and "2" or "3" shows jifei and price, but neither branch touches
            // adVideo.
            string m2 = UnityCallSDK.U3dCallSDKReturnString("4", new string[] { "4" });
            if (m2.Split(new char[] { ',' })[0] == "0")
            {
                this.gameObject.SetActive(false);
            }
            else if (m2.Split(new char[] { ',' })[0] == "1")
            {
                jifei.SetActive(false);
                ad.SetActive(true);
                price.SetActive(false);
            }
            else if (m2.Split(new char[] { ',' })[0] == "2" ||
                m2.Split(new char[] { ',' })[0] == "3")
            {
                jifei.SetActive(true);
                ad.SetActive(false);
                price.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        
    }

    /// <summary>
    /// Runs before Start on first activation, so adVideo keeps the state set here when Start's
    /// branches leave it alone; on later activations only this method runs.
    /// </summary>
    void OnEnable()
    {
        if (UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "1" ||
            UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "3")
        {
            jifei.SetActive(false);
            ad.SetActive(true);
            price.SetActive(false);
            adVideo.SetActive(true);

        }
        else 
        {
            // Same mapping as Start, except that adVideo is also hidden in the "1", "2" and "3"
            // cases.
            string m2 = UnityCallSDK.U3dCallSDKReturnString("4", new string[] { "4" });
            if (m2.Split(new char[] { ',' })[0] == "0")
            {
                this.gameObject.SetActive(false);
            }
            else if (m2.Split(new char[] { ',' })[0] == "1")
            {
                jifei.SetActive(false);
                ad.SetActive(true);
                price.SetActive(false);
                adVideo.SetActive(false);
            }
            else if (m2.Split(new char[] { ',' })[0] == "2" ||
                m2.Split(new char[] { ',' })[0] == "3")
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
    }

    // Update is called once per frame
    void Update () {

    }

    public void GetPackage()
    {
        // Code "54" replying "1" or "3" sends the request for "54"; any other reply sends it for
        // "4".
        if (UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "1" ||
        UnityCallSDK.U3dCallSDKReturnString("54", new string[] { "54" }).Split(new char[] { ',' })[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("54", new string[] { "购买道具" });
        }
        else
        {
            UnityCallSDK.U3dCallSDK("4", new string[] { "购买道具" });
        }
    }
}
