// Plain stand-in for the AdMob ad service: there is no network here, so it only records and logs
// what the game asked for.
using UnityEngine;

public static class AdMobAndroid
{
    public static int interstitialsShown;

    public static void hideBanner(bool shouldHide)
    {
        Debug.Log("AdMob banner hidden: " + shouldHide);
    }

    public static void displayInterstitial()
    {
        interstitialsShown++;
        Debug.Log("AdMob interstitial shown");
    }
}
