/*
 * Handles HUD button clicks by the name of the GameObject it is on: the pause button pauses play
 * and loads the pause menu prefab, and the camera button messages the MainCamera-tagged object to
 * change view.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudMenuListener : MonoBehaviour
{
Camera FrontCamera;
Camera MainCamera;
Transform com;
private static Dictionary<string, int> ml;

    void Start()
    {
    }

    void Update()
    { 
    
    }

    void OnClick()
    {
        switch(gameObject.name)
        {

            case "PauseButton":
            {
                // Pausing is refused while the game is already paused, over, or parked.
                if (!Constants.isGamePause && !Constants.isGameOver && !Constants.isParkingComplete)
                PauseGame();
            }
            break;

            case "CameraButton":
            {
                GameObject.FindGameObjectWithTag("MainCamera").SendMessage("ChangeCamera");
            }
            break;

            default:
            break;
        }
     }

    void PauseGame()
    {

        Constants.isGamePause = true;
        Time.timeScale = 0;
        Instantiate(Resources.Load("Menu/PauseMenu"));
    }
}
