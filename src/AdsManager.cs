using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Script of the Resources prefab "AdsManager" (tag AdsManager). It stays over scene loads, keeps a
/// video ad loaded and hands out the promoted games in turn.
/// </summary>
public class AdsManager : MonoBehaviour
{
    //Ad unit of the video ad.
    public string videoAdUnitId;

    //Promoted games: the url and the banners of each.
    public string[] gameUrls;
    public Sprite[] menuAdsSprites;
    public Sprite[] submenuSprites;
    public Sprite[] quitAdsSprites;

    private static string adUnitId;
    private static InterstitialAd videoAd;
    private int nextGame;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        adUnitId = videoAdUnitId;
        LoadAllAds();
    }

    //Request a video ad.
    public static void LoadAllAds()
    {
        videoAd = new InterstitialAd(adUnitId);
        videoAd.SetInAppPurchaseHandler(new GoogleMobileAdsDemoHandler());
        videoAd.LoadAd(new AdRequest.Builder().Build());
    }

    //Show the loaded video ad and request the next.
    public static void ShowVideoAds()
    {
        if (videoAd != null && videoAd.IsLoaded())
        {
            videoAd.Show();
            LoadAllAds();
        }
    }

    //Set the next promoted game for the banners; with none they stay empty and hide.
    public void LoadMyCrossPromotionAds()
    {
        if (gameUrls == null || gameUrls.Length == 0)
        {
            return;
        }
        Constants.CrossPromotionGameUrl = gameUrls[nextGame];
        Constants.MenuAdsSprite = menuAdsSprites[nextGame];
        Constants.SubmenuSprite = submenuSprites[nextGame];
        Constants.QuitAdsSprite = quitAdsSprites[nextGame];
        nextGame = (nextGame + 1) % gameUrls.Length;
        //Show the new game on the main menu's banner, if it is there.
        GameObject menuAds = GameObject.Find("MenuAds");
        if (menuAds != null)
        {
            menuAds.GetComponent<MyCrossPromotion>().SetMenuAdsImage();
        }
    }
}
