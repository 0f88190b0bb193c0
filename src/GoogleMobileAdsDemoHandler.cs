using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// Matching in IsValidPurchase is exact and case-sensitive, so each listed ID must be spelled
    /// exactly as the store sends it.
    /// </summary>
    private readonly string[] validSkus = { "android.test.purchased" }; //put your Product ID's here for the onInAppPurchaseFinished event.
    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        //Finish Purchase has to be called otherwise the event will keep being called when the scene is reloaded.
        result.FinishPurchase();
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }
    //validate SKU for Purchase
    public bool IsValidPurchase(string sku)
    {
        // A null or unlisted sku never matches and returns false.
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }

    public string AndroidPublicKey
    {
        get
        {
            return null;
        }
    }
}
