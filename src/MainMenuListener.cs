/*
 * Handles clicks on main-menu buttons, each identified by GameObject name. It also keeps the music
 * toggle in line with the MusicStatus preference, where 1 means muted and 0, the default, means
 * sound on. Play swaps the main menu for the mode-selection prefab, and the rate and more-apps
 * buttons open store pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuListener : MonoBehaviour {

    void Awake()
    {
        // Only the music button touches the global AudioListener volume. It resets the volume to
        // full before applying the saved mute, so a mute left over from before is cleared when
        // MusicStatus is 0.
        if (this.gameObject.name == "MusicButton")
        {
            AudioListener.volume = 1;

            if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
            {
                CheckForSound();
            }
        }
    }
	void Update () 
    {
       
	}

    void OnClick()
    {
       
                switch (this.gameObject.name)
                {
                    case "PlayButton":
                        {
                            Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
                            Instantiate(Resources.Load("Menu/GameModeSelection"));
                            break;
                        }
                    case "RateUsButton":
                        {
                            Application.OpenURL("market://details?id=com.example.stuntrunner");
                            break;
                        }
                    case "MoreAppsButton":
                        {
                            Application.OpenURL("market://search?q=pub:Example+Studio");
                            break;
                        }
                    case "MusicButton":
                        {
                            ChangeSoundStatus();
                            break;
                        }

                    default:
                        {
                            break;
                        }
        }
    }
    /// <summary>
    /// Used only at startup: it mutes and swaps all three button states to the off sprite without
    /// changing the preference.
    /// </summary>
    private void CheckForSound()
    {
        AudioListener.volume = 0;
        this.gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
        this.gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
        this.gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
        this.gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";
    }
    /// <summary>
    /// Flips the saved state and applies it. A stored 1 becomes 0 and unmutes with the on sprite;
    /// any other value becomes 1 and mutes.
    /// </summary>
    private void ChangeSoundStatus()
    {
        if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {
            AudioListener.volume = 1;
            this.gameObject.GetComponentInChildren<UISprite>().spriteName = "musicon";
            this.gameObject.GetComponent<UIButton>().normalSprite = "musicon";
            this.gameObject.GetComponent<UIButton>().hoverSprite = "musicon";
            this.gameObject.GetComponent<UIButton>().pressedSprite = "musicon";

            PlayerPrefs.SetInt("MusicStatus", 0);
        }
        else
        {
            AudioListener.volume = 0;
            this.gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
            this.gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
            this.gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
            this.gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";

            PlayerPrefs.SetInt("MusicStatus", 1);
        }
    }
}
