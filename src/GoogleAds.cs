using UnityEngine;

/// <summary>
/// Shows AdMob interstitials through the Android plugin.
/// </summary>
public class GoogleAds : MonoBehaviour
{
    public static GoogleAds Instance;

    public string InterstitialUnitId;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        AdMobInterstitial.Show(InterstitialUnitId);
    }
}
