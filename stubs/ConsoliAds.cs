// Stand-in for the ConsoliAds ad plug-in (an ad service, not rebuilt): it shows no ad and prints
// what would show.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void HideBanner()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Debug.Log("Ad: interstitial " + sceneIndex);
    }
}
