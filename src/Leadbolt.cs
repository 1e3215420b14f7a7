/*
 * Keeps cache flags for an interstitial ("inapp") and a video ad, which private event handlers set
 * and clear by placement string. onModuleCachedEvent marks a placement ready. showInterstitialAd
 * reports the inapp flag and clears it. The closed and failed handlers clear the flag and call the
 * matching cache method again. Logging depends on GPA.Instance.isLog.
 */
using UnityEngine;


public class Leadbolt : MonoBehaviour {

	float xCentre = Screen.width / 2;
	float yCentre = Screen.height / 2;
	private bool inappCached = false;
	private bool videoCached = false;


	public void Init(string appKey)
	{

		Screen.orientation = ScreenOrientation.AutoRotation;
				
	}
	
	
	/// <summary>
	/// Counts inapp failures and is only ever incremented, so after 20 failures cacheInterstitialAd
	/// stops logging.
	/// </summary>
	private int failedInterstitialAttempt = 0;
	public void cacheInterstitialAd()
	{

		if(failedInterstitialAttempt < 20){
			if(GPA.Instance.isLog)
				Debug.Log("LeadBolt: cache intersitial ad called...");
		}
	}



	public bool showInterstitialAd()
	{
		// Returns true once per cached event: the flag is cleared here, so a second call returns
		// false until the inapp placement is cached again.
		if (inappCached)
		{
			inappCached = false;
			return true;

		}
		return false;
	
	}
	
	
	
	
	public void cacheVideoAd()
	{
		if(GPA.Instance.isLog)
			Debug.Log("LeadBolt: cache video ad called...");

	}

	public void showVideoAd()
	{
	}
	
	
	private void onModuleClosedEvent(string placement)
	{
		// Placements other than "inapp" and "video" are ignored by this handler and the others.
		if (placement == "inapp") {
			cacheInterstitialAd ();
			inappCached = false;
			if (GPA.Instance.isLog)
				Debug.Log ("LeadBolt: cache inapp called onModuleClosed event...:" + placement);
		} else if (placement == "video") {
			videoCached = false;
			cacheVideoAd ();
			if (GPA.Instance.isLog)
				Debug.Log ("LeadBolt: cache video called onModuleClosed event...:" + placement);

		}
	}
	
	
	private void onModuleFailedEvent(string placement, string error, bool cached)
	{
		if (placement == "inapp") {
			inappCached = false;
			failedInterstitialAttempt = failedInterstitialAttempt +1;
			cacheInterstitialAd();
			if(GPA.Instance.isLog)
				Debug.Log("LeadBolt: inapp onModuleFailed...:" + placement + ":" + error + ":" + cached);
		} else if (placement == "video") {
			videoCached = false;
			cacheVideoAd();
			if(GPA.Instance.isLog)
				Debug.Log("LeadBolt: video onModuleFailed...:" + placement + ":" + error + ":" + cached);
		}

	}
	
	
	private void onModuleLoadedEvent(string placement)
	{
		if(GPA.Instance.isLog)
			Debug.Log("LeadBolt: onModuleLoaded...:" + placement);
	}
	
	
	private void onModuleCachedEvent(string placement)
	{
		if (placement == "inapp") {
			inappCached = true;
			if (GPA.Instance.isLog)
				Debug.Log ("LeadBolt: inapp Interstital cached...");
		} else if (placement == "video") {
			videoCached = true;
			if (GPA.Instance.isLog)
				Debug.Log ("LeadBolt: video Interstital cached...");
		}
	}
	

	
}
