using UnityEngine;
using System.Linq;

/// <summary>
/// Static state that the menus, the level and the vehicle share; it lives across scene loads.
/// </summary>
public class Constants
{
    //World to load: 0 main menu, 1 water, 2 jungle, 3 knight, 4 boat.
    public static int scenetoload;
    public static int selectedLevel;
    //Vehicle loaded as Character/player<CurrentCar>.
    public static int CurrentCar = 1;
    //Index into GameManager.Players of the vehicle in use.
    public static int activePlayer;

    //Time limit in seconds of each level.
    public static int[] timePerLevel = Enumerable.Repeat(60, 30).ToArray();
    public static int[] starsPerLevel = new int[30];
    //Starting vehicle of each boat level, as an index into GameManager.Players.
    public static int[] startingPlayerPerLevel = new int[20];

    //Level status.
    public static float GameTimeLeft;
    public static int gameOverReason;
    public static bool isGameOver;
    public static bool isGamePause;
    public static bool isParkingComplete;
    public static bool isCameraAnimation;
    public static int totalHealth;
    public static int[] healthStatus;
    public static int totalParkings;

    //Vehicle inputs.
    public static float steeringInput;
    public static float accelInput;
    public static float brakeInput;
    public static float reverseInput;
    public static int gearInput = 1;

    //Cross promotion.
    public static string CrossPromotionGameUrl;
    public static Sprite MenuAdsSprite;
    public static Sprite SubmenuSprite;
    public static Sprite QuitAdsSprite;
}
