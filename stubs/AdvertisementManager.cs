// Stand-in for the ad network's manager: no ad is fetched or drawn. An ad is logged and holds
// GeneralScript.adsStatus true for as long as it would be on screen.
using UnityEngine;
using System.Collections;

public class AdvertisementManager : MonoBehaviour
{
    public static bool wifiActive;
    private bool interstitialLoaded;

    void Awake()
    {
        DontDestroyOnLoad(this);
        wifiActive = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public void ShowFullScreenAdd(string adId, float seconds)
    {
        Debug.Log("Full-screen ad " + adId + " shown for " + seconds + " s");
        StartCoroutine(ShowAd(seconds));
    }

    public void LoadInterstitialAdd()
    {
        interstitialLoaded = true;
        Debug.Log("Interstitial ad preloaded");
    }

    // Only a preloaded interstitial is shown, and it is used up.
    public void ShowInterstitialAdd()
    {
        if (!interstitialLoaded)
            return;
        interstitialLoaded = false;
        Debug.Log("Interstitial ad shown for 5 s");
        StartCoroutine(ShowAd(5f));
    }

    IEnumerator ShowAd(float seconds)
    {
        GeneralScript.adsStatus = true;
        yield return new WaitForSeconds(seconds);
        GeneralScript.adsStatus = false;
        Debug.Log("Ad closed");
    }
}
