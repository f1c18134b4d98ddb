// Stand-in for the interstitial ad service: no ads are shown here, the call is only logged.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void showInterstitial() {
		Debug.Log("interstitial ad");
	}
}
