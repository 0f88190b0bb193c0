/*
 * Runs a 20-level selection list in NGUI that keeps its progress under its own PlayerPrefs keys,
 * CurrentLevelBoat and UnlockedLevelsBoat. It still writes the chosen level into the shared
 * Constants.selectedLevel. In Start, each button loads the saved level, the button named "1"
 * writes 1 on a first run, and the button matching the saved level scrolls the panel to itself.
 * Clicks on unlocked level buttons save the level and open the loading prefab, and BackButton
 * always returns to the game mode selection prefab.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelectionListenerBoat : MonoBehaviour
{
    public static Transform highlighter;
    #region Private Methods

    /// <summary>
    /// Each button instance runs this, and each copies CurrentLevelBoat into the shared
    /// Constants.selectedLevel, replacing any level set by another selection list.
    /// </summary>
    void Start()
    {
        // A result of 0 is the default for a key that has not been saved yet.
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevelBoat", 0);
        
        // On a first run only the object named "1" stores 1 under CurrentLevelBoat, so later reads
        // start from level 1.
        if (gameObject.name == "1" && PlayerPrefs.GetInt("CurrentLevelBoat", 0) == 0)
        {
            PlayerPrefs.SetInt("CurrentLevelBoat", 1);
            Constants.selectedLevel = 1;
        }
        // The button named after the saved level scrolls into view, but only for levels above 3; a
        // saved level of 12 scrolls to the object named "12".
        if (gameObject.name == ""+Constants.selectedLevel&& Constants.selectedLevel>3)
        {
            // The nearest parent UIPanel must also hold a UIScrollView for the axis checks that
            // follow.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // The negated panel-local position of this button is the panel offset that centres it
            // on the panel origin; a button at local (300, 0, 0) gives (-300, 0, 0).
            Vector3 v = -panel.cachedTransform.InverseTransformPoint(transform.position);
            // Axes that the scroll view cannot move along keep the panel's current position, so a
            // list that scrolls only horizontally keeps its current y.
            if (!sv.canMoveHorizontally)
            {
                v.x = panel.cachedTransform.localPosition.x;
            }
            if (!sv.canMoveVertically)
            {
                v.y = panel.cachedTransform.localPosition.y;
            }
            // Spring strength 6 moves the panel smoothly to the target.
            SpringPanel.Begin(panel.cachedGameObject, v, 6f);
        }
    }


    void FixedUpdate()
    {
       

    }
 

    /// <summary>
    /// NGUI calls this on a click; the GameObject name selects the action.
    /// </summary>
    void OnClick()
    {
        switch (gameObject.name)
        {
            case "1":
                
                    // A level opens when UnlockedLevelsBoat + 2 is greater than its number. With
                    // the default of 0, only level 1 passes, because 0 + 2 > 1.
                    if (PlayerPrefs.GetInt("UnlockedLevelsBoat",0) + 2 > 1)
                    {
                        // Saved before the loading prefab is created, so CurrentLevelBoat already
                        // holds the chosen level.
                        PlayerPrefs.SetInt("CurrentLevelBoat",1);
                        // The parsed name equals the case label, so selectedLevel becomes 1 here;
                        // every numbered case below follows the same steps.
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
               
                break;
            case "2":
               
                   // UnlockedLevelsBoat of 1 gives 3 > 2 and opens this level; at 0, 2 > 2 fails
                   // and nothing happens.
                   if (PlayerPrefs.GetInt("UnlockedLevelsBoat",0) + 2 > 2)
                    {
                        PlayerPrefs.SetInt("CurrentLevelBoat", 2);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                
                break;
            case "3":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 3)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 3);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "4":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 4)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 4);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "5":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 5)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 5);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "6":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 6)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 6);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "7":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 7)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 7);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "8":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 8)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 8);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "9":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 9)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 9);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "10":

                // UnlockedLevelsBoat 9 gives 11 > 10, so level 10 becomes reachable.
                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 10)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 10);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "11":
                
                    if (PlayerPrefs.GetInt("UnlockedLevelsBoat",0) + 2 > 11)
                    {
                        PlayerPrefs.SetInt("CurrentLevelBoat", 11);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                break;
            case "12":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 12)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 12);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "13":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 13)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 13);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "14":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 14)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 14);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "15":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 15)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 15);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "16":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 16)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 16);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "17":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 17)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 17);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "18":

                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 18)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 18);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "19":
                
                if (PlayerPrefs.GetInt("UnlockedLevelsBoat", 0) + 2 > 19)
                {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 19);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "20":
                
                // The last level here, 20, needs UnlockedLevelsBoat of at least 19 (19 + 2 = 21 >
                // 20).
                if (PlayerPrefs.GetInt("UnlockedLevelsBoat",0) + 2 > 20)
                    {
                    PlayerPrefs.SetInt("CurrentLevelBoat", 20);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            // Goes back without changing the saved level.
            case "BackButton":
                InitializeMenu();
                break;
            // Opens whatever level is already in CurrentLevelBoat and Constants.selectedLevel,
            // with no unlock check in this branch.
            case "NextButton":
                InitializeMission();
                break;
            // Other names, including level numbers above 20, do nothing.
            default:

                break;


        }
    }

    /// <summary>
    /// Replaces the selection screen with the loading prefab. An object tagged LevelSelection must
    /// exist, or the null lookup result makes the .gameObject access throw.
    /// </summary>
    private void InitializeMission()
    {
        
        

       
        // The destroy is deferred to the end of the frame, so the two calls below still run in
        // this frame.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        // Starts an asynchronous release of assets that nothing references any more.
        Resources.UnloadUnusedAssets();
        // Creates the prefab found at Resources path Menu/Loading at the scene root.
        Instantiate(Resources.Load("Menu/Loading"));

    }
    /// <summary>
    /// Unlike the first list, the back button here always opens Menu/GameModeSelection, whatever
    /// Constants.scenetoload holds.
    /// </summary>
    private void InitializeMenu()
    {
        // Requires an object tagged LevelSelection; if there is none, the lookup returns null and
        // this line throws.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/GameModeSelection"));
  

    }
    #endregion

   

}
