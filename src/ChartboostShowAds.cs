/*
 * Shows a Chartboost interstitial at the default location: Start caches one, and Awake exposes the
 * instance through the static inst property.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostShowAds : MonoBehaviour {

    public static ChartboostShowAds inst
    {
        get;
        set;
    }

    void Awake()
    {
        inst = this;
    }

	// Use this for initialization
	void Start () {
        Chartboost.cacheInterstitial(CBLocation.Default);
        Debug.Log("Cached Ads!");
	}
	
	// Update is called once per frame
	void Update () {
	   
	}
     
    public void ShowAds()
    {
        // Ads are skipped during the tutorial and once BoughtIap is nonzero; another cache is
        // requested, and an interstitial is shown only if one is already available.
        if (!MonoSingleton<TutorialManager>.inst.IsInTurorial && MonoSingleton<PlayerInfo>.inst.player.BoughtIap == 0)
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }
        }
        Debug.Log("Ads Show!");

    }
}
