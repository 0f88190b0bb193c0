/*
 * Start uses Constants.scenetoload to pick the PlayerPrefs level key and the stars key for the
 * mode just played. It then either scores the level on the clear menu or chooses which failure
 * notice to show on the fail menu. Both branches end by saving the whole Constants.starsPerLevel
 * array.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the clear or fail menu, this works out the star rating for the level just played and saves
/// the world's stars to MyPlayerPrefs.
/// </summary>
public class RatingManager : MonoBehaviour
{
    public GameObject[] stars;
    float finishTimePercentage;
    int currentLevel;
    /// <summary>
    /// Scene 1 keeps this default key; the other modes replace it in Start.
    /// </summary>
    string starsKey = "starsPerLevel";
    // Use this for initialization
    void Start()
    {
        if (Constants.scenetoload == 1)
        {
            // Stored levels count from 1 while the star array counts from 0, so level 5 becomes
            // index 4. A stored 0 would give index -1, which the array indexing below rejects.
            currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0) - 1;

        }
        else if (Constants.scenetoload == 2)
        {
            currentLevel = PlayerPrefs.GetInt("CurrentLevelJungle", 0) - 1;
            starsKey = "starsPerLevelJungle";

        }
        else if (Constants.scenetoload == 3)
        {
            currentLevel = PlayerPrefs.GetInt("CurrentLevelKnight", 0) - 1;
            starsKey = "starsPerLevelKnight";
        }
        else if (Constants.scenetoload == 4)
        {
            currentLevel = PlayerPrefs.GetInt("CurrentLevelBoat", 0) - 1;
            starsKey = "starsPerLevelBoat";
        }
        if (this.gameObject.name.Contains("LevelClearMenu"))
        {
            // The ratio is GameTimeLeft over the level's time limit, times 100. For example, 45
            // of 60 gives 75, which is 3 stars. More time left earns more stars.
            if (Constants.scenetoload == 1)
                finishTimePercentage = (Constants.GameTimeLeft / Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevel", 0) - 1]) * 100;
            else if (Constants.scenetoload == 2)
                finishTimePercentage = (Constants.GameTimeLeft / Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevelJungle", 0) - 1]) * 100;
            else if (Constants.scenetoload == 3)
                finishTimePercentage = (Constants.GameTimeLeft / Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevelKnight", 0) - 1]) * 100;
            else if (Constants.scenetoload == 4)
                finishTimePercentage = (Constants.GameTimeLeft / Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevelBoat", 0) - 1]) * 100;


            // The thresholds are strict: 75 gives 3 stars, exactly 60 gives 2, 55 gives 2, and
            // anything at 50 or below gives 1. A cleared level never earns fewer than one star.
            if (finishTimePercentage > 60)
            {
                Constants.starsPerLevel[currentLevel] = 3;
            }
            else if (finishTimePercentage > 50)
            {
                Constants.starsPerLevel[currentLevel] = 2;
            }
            else if (finishTimePercentage > 40)
            {
                Constants.starsPerLevel[currentLevel] = 1;
            }
            else
            {
                Constants.starsPerLevel[currentLevel] = 1;
            }
            // Stars are lit cumulatively, so a rating of 2 turns on the first two. The stars array
            // needs at least three entries.
            if (Constants.starsPerLevel[currentLevel] > 0)
            {
                stars[0].gameObject.SetActive(true);
            }
            if (Constants.starsPerLevel[currentLevel] > 1)
            {
                stars[1].gameObject.SetActive(true);
            }
            if (Constants.starsPerLevel[currentLevel] > 2)
            {
                stars[2].gameObject.SetActive(true);
            }
        }
        else
        {
            // Each notice is hidden by finding its active tagged object, which leaves the other
            // notice visible. Reason 0 keeps the time-out notice; reason 1, set by MyCarControl on
            // LeftBehind, Sea and Hurdle hits, keeps the accident notice.
            if (Constants.gameOverReason == 0)
            {

                GameObject.FindGameObjectWithTag("Accident").SetActive(false);
            }
            else if (Constants.gameOverReason == 1)
            {
                GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
            }
        }
        MyPlayerPrefs.SaveIntArray(starsKey, Constants.starsPerLevel);

    }
}
