/*
 * Configures a cross-promotion image button on a Unity UI canvas. Its GameObject name picks which
 * cached sprite from Constants it shows. A click opens Constants.CrossPromotionGameUrl, logs a
 * Flurry event and asks the AdsManager to load promotion ads again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Analytics;

public class MyCrossPromotion : MonoBehaviour
{
    Button thisButton;

    // Use this for initialization
    void Start()
    {
        // The lambda reads gameObject.name each time it runs, so the name is taken at click time,
        // not at Start.
        GetComponent<Button>().onClick.AddListener(() => OnClick(this.gameObject.name));
        // A MenuAds or SubMenuBanner button whose sprite is still null falls through to the last
        // branch and hides its parent. QuitMenuAd only hides its own image.
        if ((this.gameObject.name == "MenuAds") && Constants.MenuAdsSprite!=null)
        {
            GetComponent<Image>().sprite = Constants.MenuAdsSprite;
        }
        else if (this.gameObject.name == "SubMenuBanner" && Constants.SubmenuSprite != null)
        {
            GetComponent<Image>().sprite = Constants.SubmenuSprite;
        }
        else if (this.gameObject.name == "QuitMenuAd")
        {
            if (Constants.QuitAdsSprite != null)
            {
                GetComponent<Image>().sprite = Constants.QuitAdsSprite;
            }
            else
            {
                GetComponent<Image>().enabled = false;
            }
        }
        else
        {
            this.transform.parent.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Reapplies Constants.MenuAdsSprite on demand; it does not re-enable a parent that Start hid.
    /// </summary>
    public void SetMenuAdsImage()
    {
        GetComponent<Image>().sprite = Constants.MenuAdsSprite;
    }
    void OnClick(string name)
    {
        switch (name)
        {
            case "MenuAds":
                {
                    // Each promotion case reloads ads through the object tagged AdsManager, which
                    // must exist or the call throws.
                    Application.OpenURL(Constants.CrossPromotionGameUrl.ToString());
                    Flurry.Instance.LogEvent("MenuIconClicked");
                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
                        break;
                }
            case "SubMenuBanner":
                {
                    Application.OpenURL(Constants.CrossPromotionGameUrl.ToString());
                    Flurry.Instance.LogEvent("SubmenuIconClicked");
                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
                    break;
                }
            case "QuitMenuAd":
                {
                    Application.OpenURL(Constants.CrossPromotionGameUrl.ToString());
                    Flurry.Instance.LogEvent("QuickAdClicked");
                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
                        break;
                }
            case "NextButton":
                {

                    break;
                }

            default:
                {
                    break;
                }
        }
    }
    void EnableMenuAds()
    {
    }
    
}
