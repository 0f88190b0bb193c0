// The main menu as the host builds it for the stand-in engine: scene 0 with the objects that its scripts
// look up, and the Resources prefabs that it opens itself.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuHost
{
    /// <summary>
    /// Creates the object with the given components and tag, and puts it under parent's transform,
    /// or at the root when parent is null.
    /// </summary>
    public static GameObject Make(string name, string tag, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Builds a holder object named name plus "Parent" under parent, with the clickable banner as
    /// its child; AdsManager.LoadMyCrossPromotionAds looks the main menu banner up by the name
    /// "MenuAds", so that name must stay.
    /// </summary>
    static void Banner(string name, GameObject parent) =>
        Make(name, "Untagged", Make(name + "Parent", "Untagged", parent), typeof(MyCrossPromotion), typeof(Button), typeof(Image));

    static void BuildMainMenu()
    {
        Make("Main Camera", "MainCamera", null, typeof(Camera));
        Make("Game", "Untagged", null, typeof(StartGame), typeof(FullScreenOption));
        GameObject menu = Make("MainMenu", "MainMenu", null);
        foreach (string button in new[] { "PlayButton", "RateUsButton", "MoreAppsButton" })
            Make(button, "Untagged", menu, typeof(MainMenuListener));
        GameObject music = Make("MusicButton", "Untagged", menu, typeof(UIButton));
        Make("Icon", "Untagged", music, typeof(UISprite));
        music.AddComponent<MainMenuListener>();
        Banner("MenuAds", null);
    }

    static GameObject BuildAdsManager()
    {
        AdsManager ads = Make("AdsManager", "AdsManager", null).AddComponent<AdsManager>();
        ads.videoAdUnitId = "video";
        ads.gameUrls = new[] { "market://details?id=com.example.promoted1", "market://details?id=com.example.promoted2" };
        // LoadMyCrossPromotionAds reads all three sprite arrays at the same index as gameUrls, so
        // each must be at least as long; with two urls the index runs 0, 1, 0.
        ads.menuAdsSprites = new[] { new Sprite { name = "promoted1" }, new Sprite { name = "promoted2" } };
        // The submenu and quit banners share the menu array's sprites.
        ads.submenuSprites = ads.menuAdsSprites;
        ads.quitAdsSprites = ads.menuAdsSprites;
        return ads.gameObject;
    }

    static GameObject BuildQuitMenu()
    {
        GameObject quit = Make("QuitMenu", "QuitMenu", null);
        Make("Quit", "Untagged", quit, typeof(Button), typeof(QuitButtonListener));
        Make("Cancel", "Untagged", quit, typeof(Button), typeof(QuitButtonListener));
        Banner("QuitMenuAd", quit);
        return quit;
    }

    // Registers scene 0 and the prefabs that the main menu itself opens; every other prefab is a placeholder.
    public static void Register()
    {
        // Scene 0 is the main menu in Constants.scenetoload; Program calls Register before
        // Host.LoadScene(0), so the builders are in place when the scene opens.
        Host.RegisterScene(0, BuildMainMenu);
        Host.RegisterPrefab("AdsManager", BuildAdsManager);
        Host.RegisterPrefab("Menu/QuitMenu", BuildQuitMenu);
    }
}
