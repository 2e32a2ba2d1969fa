using UnityEngine;

/// <summary>
/// Full-screen ads, shown through the AdMob plug-in.
/// </summary>
public static class ManagerAds
{
    public static void ShowAdmobFull()
    {
        AdMobAndroid.displayInterstitial();
    }
}
