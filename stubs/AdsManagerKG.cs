// Stand-in for the ad service: no ads are fetched or shown; each call prints "ads: NAME".
public static class AdsManagerKG
{
    public static void FetchStaticInterstitial() { Say("FetchStaticInterstitial"); }
    public static void FetchVideoInterstitial() { Say("FetchVideoInterstitial"); }
    public static void FetchRewardedVideoInterstitial() { Say("FetchRewardedVideoInterstitial"); }
    public static void ShowBanner() { Say("ShowBanner"); }
    public static void HideBanner() { Say("HideBanner"); }
    public static void ShowVideoInterstitial() { Say("ShowVideoInterstitial"); }
    public static void ShowStaticInterstitial() { Say("ShowStaticInterstitial"); }

    static void Say(string call) { System.Console.WriteLine("ads: " + call); }
}
