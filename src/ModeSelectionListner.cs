/*
 * Runs on each button of the game-mode menu. Mode buttons save GameMode 0 to 3 and set
 * Constants.scenetoload to that value plus one, which Loading uses as the build index of the scene
 * to open. The highlighter object is moved onto whichever button matches the saved mode. Next
 * moves on to vehicle selection, or straight to boat level selection when scenetoload is 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelectionListner : MonoBehaviour
{
    Transform modeHighLighter;
    // Use this for initialization
    void Start()
    {
        // Every copy of this script, Back and Next included, runs this on Start. As a result a
        // restored mode is highlighted, and scenetoload matches it even if the player clicks Next
        // without choosing. For example, a saved GameMode of 2 gives scenetoload 3.
        modeHighLighter = GameObject.FindGameObjectWithTag("ModeHighlighter").transform;
        // Each copy checks only itself, so just the button whose name matches the saved mode moves
        // the highlighter.
        ChangeModeHighlighterPosition();
        Constants.scenetoload = PlayerPrefs.GetInt("GameMode", 0) + 1;
    }

    void Update()
    {

    }
    void OnClick()
    {


                switch (this.gameObject.name)
                {
                    case "WaterScene":
                        {

                            PlayerPrefs.SetInt("GameMode", 0);
                            // The preference must be written before this call, because the
                            // highlighter position is read back from PlayerPrefs rather than taken
                            // from the click.
                            ChangeModeHighlighterPosition();
                            Constants.scenetoload = 1;
                            break;
                        }
                    case "JungleScene":
                        {

                            PlayerPrefs.SetInt("GameMode", 1);
                            ChangeModeHighlighterPosition();
                            Constants.scenetoload = 2;
                            break;
                        }
                    case "KnightScene":
                        {


                            PlayerPrefs.SetInt("GameMode", 2);
                            ChangeModeHighlighterPosition();
                            Constants.scenetoload = 3;
                            break;
                        }
                    case "BoatScene":
                        {

                            PlayerPrefs.SetInt("GameMode", 3);
                            ChangeModeHighlighterPosition();
                            Constants.scenetoload = 4;
                            break;
                        }
                    case "BackButton":
                        {
                            Destroy(GameObject.FindGameObjectWithTag("GameModeSelection").gameObject);
                            Instantiate(Resources.Load("Menu/MainMenu"));

                            break;
                        }
                    case "NextButton":
                        {
                            Destroy(GameObject.FindGameObjectWithTag("GameModeSelection").gameObject);
                            if (Constants.scenetoload != 4)
                            {
                                Instantiate(Resources.Load("Menu/VahicleSelection"));
                            }
                            else
                            {
                                Instantiate(Resources.Load("Menu/LevelSelectionBoat"));
                            }
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }


    }
    void LoadLevelScreen()
    {
    }

    /// <summary>
    /// Matches with Contains rather than equality, so any button whose name includes the mode's
    /// scene word moves the highlighter when that mode is saved. A saved value outside 0 to 3 moves
    /// nothing.
    /// </summary>
    void ChangeModeHighlighterPosition()
    {
        if (PlayerPrefs.GetInt("GameMode", 0) == 0)
        {
            if (this.gameObject.name.Contains("WaterScene"))
            {
                modeHighLighter.position = this.transform.position;
            }
        }

        else if (PlayerPrefs.GetInt("GameMode", 0) == 1)
        {
            if (this.gameObject.name.Contains("JungleScene"))
            {
                modeHighLighter.position = this.transform.position;
            }
        }

        else if (PlayerPrefs.GetInt("GameMode", 0) == 2)
        {
            if (this.gameObject.name.Contains("KnightScene"))
            {
                modeHighLighter.position = this.transform.position;
            }
        }

        else if (PlayerPrefs.GetInt("GameMode", 0) == 3)
        {
            if (this.gameObject.name.Contains("BoatScene"))
            {
                modeHighLighter.position = this.transform.position;
            }
        }
    }
}
