/*
 * Runs a level-selection list built with NGUI, where each button gets its behaviour from its
 * GameObject name: "1" to "30" are level buttons, plus "BackButton" and "NextButton". In Start,
 * every instance copies the saved CurrentLevel preference into the shared Constants.selectedLevel,
 * and the button named "1" writes 1 there on a first run. The button whose name equals the saved
 * level then scrolls the panel so that it comes into view. A click on an unlocked level saves it
 * and calls InitializeMission, which replaces the selection screen with the loading prefab;
 * BackButton calls InitializeMenu, which opens a menu chosen by Constants.scenetoload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelectionListener : MonoBehaviour
{
    public static Transform highlighter;
    #region Private Methods

    /// <summary>
    /// Runs once for each button carrying this component, so every instance overwrites
    /// Constants.selectedLevel with the stored value; the first-run write and the scroll each
    /// happen in one button only.
    /// </summary>
    void Start()
    {
        // The default of 0 is what the next check treats as "nothing saved yet" under
        // CurrentLevel.
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        
        // Only the object named "1" turns a stored 0 into 1, writing it to both PlayerPrefs and
        // Constants.selectedLevel, so later reads of CurrentLevel return 1.
        if (gameObject.name == "1" && PlayerPrefs.GetInt("CurrentLevel", 0) == 0)
        {
            PlayerPrefs.SetInt("CurrentLevel", 1);
            Constants.selectedLevel = 1;
        }
        // Compares this button's name with the level as text, so level 7 matches only the object
        // named "7"; for levels 1 to 3 this code does not scroll the panel at all.
        if (gameObject.name == ""+Constants.selectedLevel&& Constants.selectedLevel>3)
        {
            // Walks up the hierarchy to the nearest UIPanel, which must also carry the
            // UIScrollView read on the next line for the axis checks below.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // Negating the button's position in panel-local space gives the panel offset that
            // brings the button to the panel origin; a button at local (0, -400, 0) gives the
            // target (0, 400, 0).
            Vector3 v = -panel.cachedTransform.InverseTransformPoint(transform.position);
            // On an axis the scroll view cannot move along, the target keeps the panel's current
            // coordinate, so the spring moves the panel only along axes that scroll.
            if (!sv.canMoveHorizontally)
            {
                v.x = panel.cachedTransform.localPosition.x;
            }
            if (!sv.canMoveVertically)
            {
                v.y = panel.cachedTransform.localPosition.y;
            }
            // Animates the panel toward the target with spring strength 6 instead of jumping there
            // in one step.
            SpringPanel.Begin(panel.cachedGameObject, v, 6f);
        }
    }


    void FixedUpdate()
    {
       

    }
 

    /// <summary>
    /// NGUI calls this on a click, and the switch chooses what happens from the GameObject name.
    /// </summary>
    void OnClick()
    {
        switch (gameObject.name)
        {
            case "1":
                
                    // Level n opens when UnlockedLevels + 2 > n, meaning n is at most
                    // UnlockedLevels + 1. With the default of 0, 0 + 2 > 1 holds, so level 1
                    // always opens.
                    if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 1)
                    {
                        // Writes CurrentLevel before InitializeMission runs, so the stored value
                        // already points at this level when the loading prefab is created.
                        PlayerPrefs.SetInt("CurrentLevel",1);
                        // Parsing the name gives the same number as the case label, here 1; every
                        // numbered case below repeats this step with its own value.
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
               
                break;
            case "2":
               
                   // With UnlockedLevels at 1, 1 + 2 = 3 > 2 and the level opens; at 0, 2 > 2 is
                   // false and the click does nothing.
                   if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 2)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 2);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                
                break;
            case "3":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 3)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 3);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "4":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 4)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 4);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "5":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 5)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 5);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "6":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 6)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 6);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "7":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 7)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 7);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "8":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 8)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 8);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "9":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 9)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 9);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "10":

                // UnlockedLevels 9 gives 9 + 2 = 11 > 10, so level 10 becomes playable once nine
                // levels are counted as unlocked.
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 10)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 10);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "11":
                
                    if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 11)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 11);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                break;
            case "12":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 12)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 12);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "13":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 13)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 13);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "14":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 14)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 14);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "15":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 15)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 15);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "16":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 16)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 16);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "17":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 17)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 17);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "18":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 18)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 18);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "19":
                
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 19)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 19);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "20":
                
                // Level 20 needs UnlockedLevels of at least 19, because 19 + 2 = 21 > 20.
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 20)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 20);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "21":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 21)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 21);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "22":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 22)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 22);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "23":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 23)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 23);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "24":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 24)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 24);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "25":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 25)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 25);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "26":
                
                if (PlayerPrefs.GetInt("UnlockedLevels",0) + 2 > 26)
                    {
                    PlayerPrefs.SetInt("CurrentLevel", 26);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "27":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 27)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 27);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "28":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 28)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 28);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "29":

                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 29)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 29);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "30":

                // The last numbered case: level 30 needs UnlockedLevels of at least 29, because 29
                // + 2 = 31 > 30.
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 30)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 30);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            // Leaves the list without changing CurrentLevel or Constants.selectedLevel.
            case "BackButton":
                InitializeMenu();
                break;
            // Starts whatever level CurrentLevel and Constants.selectedLevel already hold, from
            // Start or an earlier click, and this branch makes no unlock check.
            case "NextButton":
                InitializeMission();
                break;
            // Any other name, such as a level button numbered above 30, falls through here and the
            // click does nothing.
            default:

                break;


        }
    }

    /// <summary>
    /// Swaps the selection screen for the loading screen. An object tagged LevelSelection must
    /// exist; otherwise FindGameObjectWithTag returns null and the .gameObject access throws.
    /// </summary>
    private void InitializeMission()
    {
        
        

       
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        // Starts an asynchronous unload of assets that are no longer referenced.
        Resources.UnloadUnusedAssets();
        // Loads the prefab at the Resources path Menu/Loading and creates it at the scene root,
        // with no parent.
        Instantiate(Resources.Load("Menu/Loading"));

    }
    /// <summary>
    /// Picks the screen to return to from Constants.scenetoload: the value 4 opens
    /// Menu/GameModeSelection, and any other value opens Menu/VahicleSelection. Both branches first
    /// destroy the object tagged LevelSelection.
    /// </summary>
    private void InitializeMenu()
    {
        if (Constants.scenetoload != 4)
        {
            // The object tagged LevelSelection must exist here too, or the lookup returns null and
            // this line throws.
            Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
            Instantiate(Resources.Load("Menu/VahicleSelection"));
        }
        else if (Constants.scenetoload == 4)
        {
            // Same teardown as the other branch; only the prefab that follows differs.
            Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
            Instantiate(Resources.Load("Menu/GameModeSelection"));
        }
        

        }
    #endregion

   

}
