/*
 * Runs, on demand, the same SDK sequence that MainMenuNew performs in Start and startGame, without
 * touching any scene state.
 */
using UnityEngine;

public class ShowADNow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Handles codes "104", "126", "128" and "129" in that order. Each code is queried with
    /// U3dCallSDKReturnString and its reply is split on commas. U3dCallSDK is called with the same
    /// code only when the first field is "1" or "3". A reply without commas yields a one-element
    /// array, so its whole text is compared.
    /// </summary>
    public void Send()
    {
         string ReturnStrINTERSTITIAL = UnityCallSDK.U3dCallSDKReturnString("104", new string[] { "104" });
         string[] resultINTERSTITIAL = ReturnStrINTERSTITIAL.Split(',');
         if (resultINTERSTITIAL[0] == "1" || resultINTERSTITIAL[0] == "3")
         {
             UnityCallSDK.U3dCallSDK("104", new string[] { "104" });
         }

         string ReturnStrGETOFFERWALL = UnityCallSDK.U3dCallSDKReturnString("126", new string[] { "126" });
         string[] resultGETOFFERWALL = ReturnStrGETOFFERWALL.Split(',');
         if (resultGETOFFERWALL[0] == "1" || resultGETOFFERWALL[0] == "3")
         {
             UnityCallSDK.U3dCallSDK("126", new string[] { "126" });
         }

         string ReturnStrGETOFFERWALLPOINT = UnityCallSDK.U3dCallSDKReturnString("128", new string[] { "128" });
         string[] resultGETOFFERWALLPOINT = ReturnStrGETOFFERWALLPOINT.Split(',');
         if (resultGETOFFERWALLPOINT[0] == "1" || resultGETOFFERWALLPOINT[0] == "3")
         {
             UnityCallSDK.U3dCallSDK("128", new string[] { "128" });
         }

         string ReturnStrGETREWARDEDVIDEO = UnityCallSDK.U3dCallSDKReturnString("129", new string[] { "129" });
         string[] resultGETREWARDEDVIDEO = ReturnStrGETREWARDEDVIDEO.Split(',');
         if (resultGETREWARDEDVIDEO[0] == "1" || resultGETREWARDEDVIDEO[0] == "3")
         {
             UnityCallSDK.U3dCallSDK("129", new string[] { "129" });
         }
    }
}
