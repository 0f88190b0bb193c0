// Stand-ins for the outside packages that src/ uses, each written from its callers, not from the makers'
// code: Flurry analytics (Analytics.Flurry), Google Mobile Ads (GoogleMobileAds.Api: the in-app purchase
// interfaces, the sample's GoogleMobileAdsDemoScript and a video interstitial), Standard Assets'
// UnityStandardAssets.Utility.FollowTarget and the joystick pack's InvectorJoystick. No network: the
// analytics event and the ad shown go to Host.Log; no purchase completes but by the host's own call.
using UnityEngine;

namespace Analytics
{
    public sealed class Flurry
    {
        public static readonly Flurry Instance = new Flurry();

        public void LogEvent(string eventName) => Host.Write("Flurry: " + eventName);
    }
}

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
    }

    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }

    public static class GoogleMobileAdsDemoScript
    {
        public static string OutputMessage;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        static IInAppPurchaseHandler purchaseHandler;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler) => purchaseHandler = handler;

        public void Show()
        {
            Host.Write("Ad: video shown");
            loaded = false;
        }

        // The host's call: a player buys sku from an ad. Only a valid SKU is bought, then finished.
        public static void Purchase(string sku)
        {
            if (purchaseHandler != null && purchaseHandler.IsValidPurchase(sku)) purchaseHandler.OnInAppPurchaseFinished(new Result(sku));
        }

        class Result : IInAppPurchaseResult
        {
            readonly string sku;

            public Result(string sku) { this.sku = sku; }

            public void FinishPurchase() => Host.Write("Purchase finished: " + sku);
        }
    }
}

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset;

        void LateUpdate()
        {
            if (target != null) transform.position = target.position + offset;
        }
    }
}

// The joystick pack's on-screen stick; CreateVirtualAxes registers its axes again.
public class InvectorJoystick : MonoBehaviour
{
    public void CreateVirtualAxes() => Host.Write("Joystick: virtual axes created");
}
