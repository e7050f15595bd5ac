using UnityEngine;

/// <summary>
/// Holds public static mutable settings: ad unit paths, ad network and ads game identifiers, a test
/// flag that defaults to false, and a default play time.
/// </summary>
public class GlobalVariable{
	public static bool isAllTest;

	public static string AD_IMAGE_BACKEND = "/YOUR_NETWORK_CODE/YOUR_AD_GROUP/YOUR_IMAGE_AD_UNIT";
	public static string AD_VDO_INTERSTITIAL_BACKEND = "/YOUR_NETWORK_CODE/YOUR_AD_GROUP/YOUR_VIDEO_AD_UNIT";
	public static string AD_IMAGE_START_BACKEND = "/YOUR_NETWORK_CODE/YOUR_AD_GROUP/YOUR_VIDEO_AD_UNIT";
	public static string AD_IMAGE_FINISH_BACKEND = "/YOUR_NETWORK_CODE/YOUR_AD_GROUP/YOUR_FINISH_AD_UNIT";

	public static string CROSS_APP_NETWORK_ID = "YOUR_CROSS_APP_NETWORK_ID";
	public static string unityAdID = "YOUR_UNITY_ADS_GAME_ID";


	public static float DEFAULT_PLAY_TIME = 30.0f;
}
