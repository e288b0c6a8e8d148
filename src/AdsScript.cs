using UnityEngine;

/// <summary>
/// Shows the game's ads; AddTest's buttons reach the scene's instance through AdsScriptIns, set
/// when it wakes.
/// </summary>
public class AdsScript : MonoBehaviour {

	public static AdsScript AdsScriptIns;

	void Awake ()
	{
		AdsScriptIns = this;
	}

	// No network is named for the banner and the interstitial: they go to the default one.
	public void _ADBannerShow ()
	{
		AdNetwork.Show ("default", "banner");
	}

	public void _ADInterstitialShow ()
	{
		AdNetwork.Show ("default", "interstitial");
	}

	public void _ADUnityShow ()
	{
		AdNetwork.Show ("Unity Ads", "video");
	}

	public void _ADChartboostInterstial ()
	{
		AdNetwork.Show ("Chartboost", "interstitial");
	}

	public void _AdShowStartApp ()
	{
		AdNetwork.Show ("StartApp", "ad");
	}

	public void _ADUnityrewadedvideo ()
	{
		AdNetwork.Show ("Unity Ads", "rewarded video");
	}

}
