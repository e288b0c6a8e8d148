using UnityEngine;

/// <summary>
/// Test hooks for UI buttons; each forwards to the shared AdsScript instance, so that instance must
/// exist in the scene before a button is pressed.
/// </summary>
public class AddTest : MonoBehaviour {

// Use this for initialization
void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//===============  banner   ===================
	public void ShowBanner()
	{
		AdsScript.AdsScriptIns._ADBannerShow ();
	}

	//======== interstitial =======

	public void ShowInterstitial()
	{
		AdsScript.AdsScriptIns._ADInterstitialShow();
	}



	// ========= Unity Add ==========

	public void UnityAdd()
	{
		AdsScript.AdsScriptIns._ADUnityShow ();
	}

	// ======= Chartboost =======


	public void Chartboost()
	{
		AdsScript.AdsScriptIns._ADChartboostInterstial ();
	}

	//===========  StartApp show  ============

	public void showStartApp()
	{
		AdsScript.AdsScriptIns._AdShowStartApp ();
	}


	//============ Reward Unity Video  ==========

	public void ShowRewardedVedio()
	{
		AdsScript.AdsScriptIns._ADUnityrewadedvideo();
	}


}
