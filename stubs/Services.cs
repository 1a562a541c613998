// Plain stand-ins for services that are not rebuilt: the ad network, which never has an ad, and
// the app store, which knows no product and answers every purchase as failed and every restore
// with nothing restored. Only a test's own call may fill AppStore.paid.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdNetwork : MonoBehaviour
{
    public static bool ShowBanner() => false;
    public static float BannerHeight() => 0;

    /// <summary>Answers the asking object with AdIsNotReady.</summary>
    public void IsAdReady(GameObject asking) { asking.SendMessage("AdIsNotReady"); }
}

/// <summary>The interstitial level's ad: shows none and goes on to the level it is given.</summary>
public class InterstitialAd : MonoBehaviour
{
    public string nextLevel;

    public void Start() { Application.LoadLevel(nextLevel); }
}

public static class AppStore
{
    public static HashSet<string> paid = new HashSet<string>();

    public static string Price(string sku) => null;

    /// <summary>Null when paid, else the store's error.</summary>
    public static string Purchase(string sku) => paid.Contains(sku) ? null : "payment not completed";

    public static List<string> Restore() => paid.ToList();
}
