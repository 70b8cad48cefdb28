// Stand-in for the ConsoliAds ad SDK: each call is logged and nothing is shown. See README.md.
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: ShowInterstitial(" + sceneIndex + ")");
    public void ShowBanner(int sceneIndex) => Debug.Log("ConsoliAds: ShowBanner(" + sceneIndex + ")");
    public void HideBanner() => Debug.Log("ConsoliAds: HideBanner()");
}
