/*
 * Runs another 20-level selection list in NGUI that reads and writes CurrentLevelJungle and
 * UnlockedLevelsJungle, and shares Constants.selectedLevel with the other lists. When each button
 * starts, it loads the saved level, the object named "1" turns a missing value into 1, and the
 * button for the saved level scrolls the panel toward itself if that level is above 3. A click on
 * an unlocked level stores it and spawns the loading prefab, while BackButton returns to the game
 * mode selection prefab.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelectionListenerJungle : MonoBehaviour
{
    public static Transform highlighter;
    #region Private Methods

    /// <summary>
    /// Runs in every button instance, and each one copies CurrentLevelJungle into
    /// Constants.selectedLevel.
    /// </summary>
    void Start()
    {
        // 0 is the fallback for a key that has never been written.
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevelJungle", 0);
        
        // Only the object named "1" replaces a stored 0 with 1, in both PlayerPrefs and
        // Constants.selectedLevel.
        if (gameObject.name == "1" && PlayerPrefs.GetInt("CurrentLevelJungle", 0) == 0)
        {
            PlayerPrefs.SetInt("CurrentLevelJungle", 1);
            Constants.selectedLevel = 1;
        }
        // The level is turned into text and compared with the name, so a saved 15 matches the
        // object named "15". Levels 1 to 3 do not scroll.
        if (gameObject.name == ""+Constants.selectedLevel&& Constants.selectedLevel>3)
        {
            // The UIScrollView read on the next line must sit on the same object as the nearest
            // parent UIPanel.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // The target offset is the negated position of the button inside the panel; a local
            // point of (0, -250, 0) becomes (0, 250, 0).
            Vector3 v = -panel.cachedTransform.InverseTransformPoint(transform.position);
            // Each axis the scroll view cannot move along keeps the panel's present coordinate, so
            // the spring moves only along a scrollable axis.
            if (!sv.canMoveHorizontally)
            {
                v.x = panel.cachedTransform.localPosition.x;
            }
            if (!sv.canMoveVertically)
            {
                v.y = panel.cachedTransform.localPosition.y;
            }
            // Spring strength 6 eases the panel to the target instead of snapping it there.
            SpringPanel.Begin(panel.cachedGameObject, v, 6f);
        }
    }


    void FixedUpdate()
    {
       

    }
 

    /// <summary>
    /// NGUI calls this on a click; the GameObject name decides the branch.
    /// </summary>
    void OnClick()
    {
        switch (gameObject.name)
        {
            case "1":
                
                    // A level opens when UnlockedLevelsJungle + 2 is greater than its number. With
                    // the stored default of 0 only level 1 passes (0 + 2 > 1).
                    if (PlayerPrefs.GetInt("UnlockedLevelsJungle",0) + 2 > 1)
                    {
                        // The level is stored before the loading prefab appears, so
                        // CurrentLevelJungle already holds it.
                        PlayerPrefs.SetInt("CurrentLevelJungle",1);
                        // The name parses to the case value, 1 here, and every numbered case after
                        // this one repeats these three steps.
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
               
                break;
            case "2":
               
                   // Level 2 needs UnlockedLevelsJungle of at least 1: 1 + 2 = 3 > 2, while 0
                   // gives 2 > 2, which is false.
                   if (PlayerPrefs.GetInt("UnlockedLevelsJungle",0) + 2 > 2)
                    {
                        PlayerPrefs.SetInt("CurrentLevelJungle", 2);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                
                break;
            case "3":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 3)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 3);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "4":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 4)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 4);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "5":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 5)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 5);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "6":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 6)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 6);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "7":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 7)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 7);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "8":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 8)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 8);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "9":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 9)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 9);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "10":

                // At UnlockedLevelsJungle 9, 9 + 2 = 11 > 10, so level 10 opens.
                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 10)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 10);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            case "11":
                
                    if (PlayerPrefs.GetInt("UnlockedLevelsJungle",0) + 2 > 11)
                    {
                        PlayerPrefs.SetInt("CurrentLevelJungle", 11);
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }
                    
                break;
            case "12":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 12)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 12);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "13":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 13)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 13);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "14":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 14)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 14);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "15":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 15)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 15);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "16":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 16)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 16);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    
                break;
            case "17":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 17)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 17);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "18":

                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 18)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 18);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                break;
            case "19":
                
                if (PlayerPrefs.GetInt("UnlockedLevelsJungle", 0) + 2 > 19)
                {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 19);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "20":
                
                // The highest level here, 20, opens once UnlockedLevelsJungle reaches 19 (19 + 2 =
                // 21 > 20).
                if (PlayerPrefs.GetInt("UnlockedLevelsJungle",0) + 2 > 20)
                    {
                    PlayerPrefs.SetInt("CurrentLevelJungle", 20);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                    }
                    break;
            // Returns to the earlier menu and leaves the stored level unchanged.
            case "BackButton":
                InitializeMenu();
                break;
            // Starts whatever level CurrentLevelJungle and Constants.selectedLevel already hold,
            // with no unlock test in this branch.
            case "NextButton":
                InitializeMission();
                break;
            // Names not listed, such as a level number above 20, leave the click without effect.
            default:

                break;


        }
    }

    /// <summary>
    /// Removes the selection screen and shows the loading prefab. An object tagged LevelSelection
    /// must exist, or the null lookup result makes the .gameObject access throw.
    /// </summary>
    private void InitializeMission()
    {
        
        

       
        // Destruction happens at the end of the frame, so the lines below still run in this frame.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        // Starts an asynchronous unload of assets that are no longer referenced.
        Resources.UnloadUnusedAssets();
        // Spawns the prefab at Resources path Menu/Loading at the scene root.
        Instantiate(Resources.Load("Menu/Loading"));

    }
    /// <summary>
    /// Always returns to Menu/GameModeSelection; Constants.scenetoload is not checked here, unlike
    /// the first list.
    /// </summary>
    private void InitializeMenu()
    {
        // Throws if no object tagged LevelSelection exists, because the lookup then returns null.
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/GameModeSelection"));
  

    }
    #endregion

   

}
