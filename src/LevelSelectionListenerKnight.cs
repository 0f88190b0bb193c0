/*
 * Drives one button in the knight-mode level-selection menu; every level button, plus Back and
 * Next, carries this script and is told apart only by its GameObject name. On Start each copy
 * reads the saved knight level into Constants.selectedLevel. Button "1" turns a first-run value of
 * 0 into 1, and the button matching a saved level above 3 scrolls the NGUI panel to itself.
 * Clicking an unlocked level saves it and calls InitializeMission, which tears down the menu and
 * spawns the loading prefab; Back returns to mode selection instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelSelectionListenerKnight : MonoBehaviour
{
    public static Transform highlighter;
    // Use this for initialization
    void Start()
    {
        // With no saved value this is 0, which matches no level button's name, so nothing scrolls
        // on a first run.
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevelKnight", 0);

        if (this.gameObject.name == "1")
        {
            // Only the "1" button repairs the default, writing 1 to both PlayerPrefs and Constants
            // so later reads agree. The repaired value is 1, which is never above 3, so it cannot
            // affect the scroll check below, whichever button's Start runs first.
            if (PlayerPrefs.GetInt("CurrentLevelKnight", 0) == 0)
            {
                PlayerPrefs.SetInt("CurrentLevelKnight", 1);
                Constants.selectedLevel = 1;
            }
        }
        // Levels 1 to 3 are treated as already in view, so only a saved level of 4 or more
        // scrolls. Only the button whose name equals that number does it: a saved 7 matches the
        // object named "7".
        if (this.gameObject.name == "" + Constants.selectedLevel && Constants.selectedLevel > 3)
        {
            // Assumes the button sits under an NGUI UIPanel that also carries a UIScrollView; if
            // either is missing, the lines below throw.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView sv = panel.GetComponent<UIScrollView>();


            // Figure out the difference between the panel's position and the position of the object in its local coordinates.
            // If the panel is being clipped, then we need to account for the clipping offset.
            Vector3 pos = -panel.cachedTransform.InverseTransformPoint(transform.position);

            // On an axis the scroll view cannot move along, the panel keeps its current offset, so
            // the spring moves it only along its scroll axis.
            if (!sv.canMoveHorizontally) pos.x = panel.cachedTransform.localPosition.x;
            if (!sv.canMoveVertically) pos.y = panel.cachedTransform.localPosition.y;

            // Spring the panel to this calculated position
            SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
        }
    }

    void FixedUpdate()
    {
    }
    /// <summary>
    /// Dispatches on the GameObject name, so renaming a button in the scene changes what it does.
    /// All level cases share one rule: level N opens when UnlockedLevelsKnight + 2 &gt; N, that is,
    /// once at least N - 1 levels are stored as unlocked.
    /// </summary>
    private void OnClick()
    {
        switch (this.gameObject.name)
        {
            case "1":
                {
                    // With the default of 0 unlocked, 0 + 2 > 1 holds, so level 1 is always
                    // playable. For level 2, 0 + 2 > 2 fails, so it stays locked until the count
                    // reaches 1. A click on a locked level does nothing.
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 1)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 1);
                        // The name was just matched against a digit string, so int.Parse here
                        // always succeeds and yields the same number written to PlayerPrefs above.
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        // The level is saved before the menu is torn down, so RatingManager, which
                        // reads CurrentLevelKnight after play, scores this level.
                        this.InitializeMission();
                    }
                    break;
                }
            case "2":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 2)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 2);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "3":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 3)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 3);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            case "4":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 4)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 4);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "5":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 5)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 5);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "6":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 6)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 6);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "7":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 7)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 7);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "8":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 8)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 8);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "9":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 9)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 9);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "10":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 10)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 10);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            case "11":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 11)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 11);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "12":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 12)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 12);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "13":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 13)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 13);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            case "14":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 14)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 14);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "15":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 15)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 15);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "16":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 16)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 16);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "17":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 17)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 17);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }
            case "18":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 18)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 18);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            case "19":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 19)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 19);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            case "20":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevelsKnight", 0) + 2 > 20)
                    {
                        PlayerPrefs.SetInt("CurrentLevelKnight", 20);
                        Constants.selectedLevel = int.Parse(this.gameObject.name);
                        this.InitializeMission();
                    }
                    break;
                }

            // Back leaves the saved level untouched and returns to mode selection.
            case "BackButton":
                {
                    this.InitializeMenu();
                    break;
                }

            // Next skips the unlock check and starts whatever level CurrentLevelKnight and
            // Constants.selectedLevel already hold.
            case "NextButton":
                {

                    this.InitializeMission();
                    break;
                }

            // Any other name, including a number above 20, is ignored.
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Shared by every level case and by Next. Destroy is deferred to the end of the frame, so the
    /// rest of this call still runs even though the menu being destroyed contains this button.
    /// </summary>
    private void InitializeMission()
    {
        // Needs an active object tagged LevelSelection; FindGameObjectWithTag returns null
        // otherwise, and reading .gameObject from it throws.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        // Frees assets the destroyed menu no longer references. The operation is asynchronous, so
        // memory drops over the following frames rather than at once.
        Resources.UnloadUnusedAssets();
        // Resources.Load returns null if no asset exists at Menu/Loading, and Instantiate then
        // throws.
        Instantiate(Resources.Load("Menu/Loading"));
    }

    /// <summary>
    /// Does the same teardown as InitializeMission but without unloading assets, and spawns the
    /// mode-selection menu prefab instead.
    /// </summary>
    private void InitializeMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/GameModeSelection"));
    }
}
