/*
 * Builds a level when the scene loads, then handles the player vehicle's health icons and vehicle
 * swaps during play. Awake spawns the vehicle prefab (or, for scene value 4, enables a player
 * already listed in Players) and then the level prefab. Start, which Unity runs after every Awake,
 * resets shared flags and inputs in the static Constants class, finds the HUD, moves the object
 * tagged Player to a start point, applies the saved mute setting and may spawn a rating prompt.
 * Constants.scenetoload picks one of four level families, and each family reads its own
 * PlayerPrefs key for the level number.
 */
using UnityEngine;

/// <summary>
/// Working state lives in a few private fields plus the static Constants class, which other scripts
/// also read. healthArray and Players are public, so Unity serializes them, and their entries come
/// from the scene or prefab setup rather than from this class.
/// </summary>
public class GameManager : MonoBehaviour
{
    #region Propertise

	//HUD MENU.
    private GameObject hudMenu;

	//Health status.
    public GameObject[] healthArray;
    //Players.
    public GameObject[] Players;

	//Prefab for swap effec.
    private GameObject Effect;
    //Rotation for swap effect..
    private Quaternion EffectRotation;

    //Player and second player position.
    private Vector3 playerPosition;
    //Player position for swap effect.
    private Vector3 playerPositionForEffect;
    //rotation of player
    private Vector3 playerRotaton;
    //speed of player
    private Vector3 playerSpeed;

    #endregion

    #region System Methods

	//Called when game starts.
    private void Awake()
    {
        // The vehicle is created here, before Start, because Unity calls every Awake in the scene
        // before any Start. That order is what lets Start find the spawned vehicle by its tag and
        // move it.
        InitializeCar();
        // The level prefab is chosen from the same Constants.scenetoload value and a per-family
        // PlayerPrefs key, so the saved level number must already be stored before this scene
        // loads.
        InitializeLevel();
    }

    //Called in initialization.
    void Start()
    {
        //Swap effect prefab loading.
        Effect = Resources.Load("FXIce") as GameObject;

        //Set health of the vehicle.
        Constants.totalHealth = 3;

        //Current game status.
        Constants.isParkingComplete = false;
        // Static fields in Constants keep their values across scene loads, so each flag is reset
        // here. Otherwise a game over, pause or completed parking from the previous run would
        // carry into this one.
        Constants.isGameOver = false;
        Constants.isGamePause = false;
        Constants.isCameraAnimation = true;
        // Driver inputs are zeroed and the gear set back to its starting value, so the vehicle
        // begins with no steering, throttle, brake or reverse held over from an earlier run.
        Constants.steeringInput = 0;
        Constants.reverseInput = 0;
        Constants.brakeInput = 0;
        Constants.gearInput = 1;
        Constants.accelInput = 0;
        Constants.GameTimeLeft = 0;
        // A new array is allocated rather than edited in place, so any values changed during the
        // last run are discarded.
        Constants.healthStatus = new int[4] { 3, 4, 6, 7 };

        //Load HUD MENU.
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;

        //Checking for water level.
        if (Constants.scenetoload == 1)
        {
            // The object tagged Player already exists because Awake spawned it, so it can be moved
            // to the start point for the saved water level. A scenetoload value outside 1 to 4
            // skips positioning entirely and leaves the vehicle where its prefab placed it.
            SetWaterPlayerPosition();
        }

        //Checking for jungle level.
        else if (Constants.scenetoload == 2)
        {
            // Same step for the jungle family, keyed by CurrentLevelJungle instead of
            // CurrentLevel.
            SetJunglePlayerPosition();
        }

        //Checking for knight level.
        else if (Constants.scenetoload == 3)
        {
            // Knight levels use CurrentLevelKnight, the same key InitializeLevel read when
            // choosing the level prefab, so the prefab and the start point follow one saved
            // number.
            SetKnightPlayerPosition();
        }

        //Checking for boat level.
        else if (Constants.scenetoload == 4)
        {
            // No vehicle prefab is spawned in this family, so the object tagged Player that gets
            // moved has to be an active object already in the scene or brought in with the boat
            // level prefab.
            SetBoatPlayerPosition();
        }

        //Sound set according to the players condition.
        AudioListener.volume = 1.0f;
        // A stored MusicStatus of 1 means muted. Any other value, including the default 0 when
        // nothing has been saved, leaves full volume.
        if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {
            AudioListener.volume = 0.0f;
        }

        //Asking user to review the game.
        CheckForRateUs();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region Public Methods

    //Called in awake to initialized the car.
    private void InitializeCar()
    {
        // Scene value 4 uses player objects already placed in the scene and listed in Players.
        // Every other value, including 0 or any unexpected number, spawns a vehicle prefab from
        // Resources instead.
        if (Constants.scenetoload != 4)
        {
            // The prefab path is built from Constants.CurrentCar; a value of 2, for example, loads
            // Character/player2. Resources.Load returns null when no asset has that path, and
            // Instantiate then throws.
            Instantiate(Resources.Load("Character/player" + Constants.CurrentCar));
        }

        else if (Constants.scenetoload == 4)
        {
            // The saved boat level number is 1-based, so 1 is subtracted to index
            // Constants.startingPlayerPerLevel. For example, CurrentLevelBoat 3 reads entry 2, and
            // the value stored there picks the Players entry to enable and records it as the
            // active player.
            Constants.activePlayer = Constants.startingPlayerPerLevel[PlayerPrefs.GetInt("CurrentLevelBoat", 0) - 1];
            // The root of that player's hierarchy is activated rather than the Players entry
            // alone, because an entry may be a child object, and a child stays inactive in the
            // hierarchy while any parent is off.
            Players[Constants.activePlayer].transform.root.gameObject.SetActive(true);
        }
    }

    //Based on the current level to be loaded.
    private void InitializeLevel()
    {
        //Water level management.
        if (Constants.scenetoload == 1)
        {
            // The level number is appended after a fixed 0 in the path, so level 3 loads
            // WaterLevels/Level03 and level 12 loads WaterLevels/Level012. The level assets must
            // be named to match that pattern.
            Instantiate(Resources.Load("WaterLevels/Level0" + PlayerPrefs.GetInt("CurrentLevel", 0)));
        }

        //Jungle level management.
        if (Constants.scenetoload == 2)
        {
            // Each family check is a separate if rather than an else-if, but only one can match,
            // because scenetoload holds a single value.
            Instantiate(Resources.Load("JungleLevels/Level0" + PlayerPrefs.GetInt("CurrentLevelJungle", 0)));
        }

        //Knight level management.
        if (Constants.scenetoload == 3)
        {
            Instantiate(Resources.Load("KnightLevels/Level0" + PlayerPrefs.GetInt("CurrentLevelKnight", 0)));
        }

        //Boat level management.
        if (Constants.scenetoload == 4)
        {
            // The boat family reads CurrentLevelBoat here, the same key InitializeCar used to
            // choose the starting player, so the level and the enabled vehicle come from the same
            // saved number.
            Instantiate(Resources.Load("BoatLevels/Level0" + PlayerPrefs.GetInt("CurrentLevelBoat", 0)));
        }
    }

    #endregion

    #region Private methods

    #region Initalize Player Position

    //Set players position according to level.
    private void SetWaterPlayerPosition()
    {
        // Each case moves the vehicle to a start point for that water level and sets a yaw of 90
        // degrees about the Y axis, which turns its forward axis toward world +X. A level number
        // with no case, such as the default 0, leaves the transform as spawned.
        switch (PlayerPrefs.GetInt("CurrentLevel", 0))
        {
            // FindGameObjectWithTag returns null when no active object has the Player tag, and the
            // following member access then throws. With several tagged objects, which one it
            // returns is not specified, so placement relies on a single active Player object.
            case 1:
                {
                    // Position is set before rotation, but the order does not change where the
                    // vehicle ends up, because eulerAngles only rotates the object about its own
                    // pivot.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 8.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 2:
                {
                    // Cases 2, 17, 24 and 30 share this start point, with y 4.95 instead of the
                    // 4.858 most water levels use.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 3:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-221.90f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 4:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.15f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 5:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.15f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 6:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 7:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 8:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 9:
                {
                    // Levels 1 and 9 start at y 8.858, higher than the other water levels at the
                    // same x and z.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 8.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 10:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-176.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 11:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.21f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 12:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.18f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 13:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.67f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 14:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 15:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 16:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 17:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 18:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-229.44f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 19:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 20:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 21:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 22:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 23:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 24:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 25:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.18f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 26:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 27:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 28:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-229.44f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 29:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 30:
                {
                    // 30 is the highest water level handled; any larger saved value falls through
                    // the switch without moving the vehicle.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }
        }
    }

    //Set players position according to jungle level.
    private void SetJunglePlayerPosition()
    {
        // Every jungle case from 1 to 20 applies the same position and heading, so the switch only
        // decides whether the vehicle is moved at all. Values 1 to 20 move it; any other value,
        // including 0, leaves it where it spawned.
        switch (PlayerPrefs.GetInt("CurrentLevelJungle", 0))
        {
            case 1:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 2:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 3:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 4:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 5:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 6:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 7:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 8:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 9:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 10:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 11:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 12:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 13:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 14:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 15:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 16:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 17:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 18:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 19:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 20:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 1.253f, -0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }
        }//end of switch
    }

    //Set players position according to knight level.
    private void SetKnightPlayerPosition()
    {
        // Knight levels place the vehicle at z 0.16 (0.15 for levels 1 and 2) with varied x and y,
        // so each case carries its own point. Values outside 1 to 20 leave the vehicle unmoved.
        switch (PlayerPrefs.GetInt("CurrentLevelKnight", 0))
        {
            case 1:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-176.6825f, 4.709527f, 0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 2:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.00f, 4.91f, 0.15f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 3:
                {
                    // Levels 3 and 5 start well above the others, at y 10.30 and 10.66, against
                    // 4.88 for levels 6 to 20.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-231.06f, 10.30f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 4:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-251.52f, 5.668f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 5:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-243.03f, 10.66f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 6:
                {
                    // Levels 6 to 10 share this one start point.
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.6f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 7:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.6f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 8:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.6f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 9:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.6f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 10:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.6f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 11:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.8f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 12:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.85f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 13:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.8f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 14:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.8f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 15:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.8f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 16:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.9f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 17:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.59f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 18:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.59f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 19:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.59f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 20:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.8f, 4.88f, 0.16f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }
        }
    }

    //Set players position according to boat level.
    private void SetBoatPlayerPosition()
    {
        // Boat start points match the water table for the same level number with two exceptions.
        // Level 1 uses y 4.00 instead of 8.858, and level 19 uses x -230.30 instead of -215.3. The
        // boat switch also stops at 20, while the water switch runs to 30.
        switch (PlayerPrefs.GetInt("CurrentLevelBoat", 0))
        {
            case 1:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.00f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 2:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 3:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-221.90f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 4:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.15f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 5:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.15f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 6:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 7:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 8:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 9:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-177.214f, 8.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 10:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-176.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 11:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.21f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 12:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.18f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 13:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.67f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 14:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 15:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-224.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 16:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-223.68f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 17:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-222.61f, 4.95f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 18:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-229.44f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 19:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-230.30f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

            case 20:
                {
                    GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-215.3f, 4.858f, 0.34f);
                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 90, 0);
                    break;
                }

        }
    }

    //Ask user to review game.
    private void CheckForRateUs()
    {
        // RateUsStatus reads 0 when nothing has been saved, so the prompt stays possible until a
        // nonzero value is stored under that key.
        if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0)
        {
            //In water level only continue 2,4, levels
            if (Constants.scenetoload == 1 && PlayerPrefs.GetInt("CurrentLevel", 0) % 2 == 0)
            {
                // An even saved level number triggers the prompt. Level 4 gives 4 % 2 == 0 and
                // shows it; level 3 gives 1 and does not. The default 0 also counts as even.
                Instantiate(Resources.Load("Menu/RateUsMenu"));
            }
            //In jungle level only continue 2,4, levels
            if (Constants.scenetoload == 2 && PlayerPrefs.GetInt("CurrentLevelJungle", 0) % 2 == 0)
            {
                // Only one of these four checks can pass in a run, since each tests a different
                // scenetoload value, so at most one prompt is spawned here.
                Instantiate(Resources.Load("Menu/RateUsMenu"));
            }

            //In knight level only continue 2,4, levels
            if (Constants.scenetoload == 3 && PlayerPrefs.GetInt("CurrentLevelKnight", 0) % 2 == 0)
            {
                Instantiate(Resources.Load("Menu/RateUsMenu"));
            }

            //In boat level only continue 2,4, levels
            if (Constants.scenetoload == 4 && PlayerPrefs.GetInt("CurrentLevelBoat", 0) % 2 == 0)
            {
                // A new prompt object is spawned every time this scene starts on an even level, so
                // replaying an even level spawns it again while RateUsStatus is still 0.
                Instantiate(Resources.Load("Menu/RateUsMenu"));
            }
        }
    }

    #endregion

    #region HUD mangement

    //Hide all the Hud Menu.
    private void HideEveryThing()
    {
        // hudMenu is assigned in Start with FindGameObjectWithTag, which only finds active
        // objects, so the HUD has to be active when the scene starts. Calling this before Start
        // has run leaves hudMenu null and throws.
        if (hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);
        }
    }

    //Show all the Hud Menu.
    private void ShowEveryThing()
    {
        // Like HideEveryThing, this checks activeSelf first, so a call when the HUD is already in
        // the wanted state does nothing.
        if (!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);
        }
    }

    //Load the decsription popup menu.
    private void InstanstiateDescriptionPopup()
    {
        // Each call spawns a fresh copy of the Description prefab from Resources. This class keeps
        // no reference to it, so it cannot later close or reuse that copy.
        Instantiate(Resources.Load("Description"));
    }

    //Load all the psa banners in the game.
    private void LoadAds()
    {
        // Ad loading is handed to the static AdsManager.LoadAllAds; this class holds no ad state
        // of its own.
        AdsManager.LoadAllAds();
    }

    //Update the current health.
    public void UpdateHealth()
    {
        // Icons are hidden from the top down as Constants.totalHealth falls from its start value
        // of 3: at 2 healthArray[2] goes, at 1 healthArray[1], and at 0 healthArray[0]. Only the
        // current total is read, so this must be called after each change for the icons to stay in
        // step.
        if (Constants.totalHealth == 0 && !Constants.isParkingComplete)
        {
            // Zero health while parking is already complete fails this test and also matches
            // neither later branch, which look only for 2 and 1. In that case no icon is hidden
            // and no game over follows.
            Constants.gameOverReason = 1;
            // Invoke finds MyCarGameOver by its name string after 1.5 seconds of scaled game time.
            // The compiler will not catch a rename of that method, and a timeScale of 0 holds the
            // call back until time runs again.
            Invoke("MyCarGameOver", 1.5f);
            // The last icon is hidden at once, while the game over waits for the delay.
            healthArray[0].SetActive(false);
        }

        else if (Constants.totalHealth == 2)
        {
            // Values other than 0, 1 and 2, such as the starting 3 or a total below 0, change no
            // icon.
            healthArray[2].SetActive(false);
        }

        else if (Constants.totalHealth == 1)
        {
            healthArray[1].SetActive(false);
        }
    }

    ////Load mycar gameover popup menu.
    private void MyCarGameOver()
    {
        // The vehicle is found by the Player tag at the moment the delayed call fires, and
        // GameOver is called on its MyCarControl component. If the object or the component is
        // missing, the lookup gives null and the call throws.
        GameObject.FindGameObjectWithTag("Player").GetComponent<MyCarControl>().GameOver();
    }

    #endregion

    #region Swap Mangement
    
    //Swap the array between the different players.
    private void SwapPlayer(int playerToSwap)
    {
        // Callers pass a 1-based player number, which is shifted to a 0-based index into Players;
        // for example, SwapPlayer(2) activates Players[1].
        playerToSwap = playerToSwap - 1;

        //Get the position of currently acative player.
        playerPosition = Players[Constants.activePlayer].transform.position;
        // The outgoing player's position, rotation and velocity are read first, before it is
        // deactivated below, so they can be copied to the incoming player.
        playerRotaton = Players[Constants.activePlayer].transform.eulerAngles;
        // Rotation is kept in two forms: eulerAngles for the incoming player, and the quaternion
        // for spawning the effect with the same heading.
        EffectRotation = Players[Constants.activePlayer].transform.rotation;
        // This needs a Rigidbody on the Players entry itself; otherwise GetComponent returns null
        // and reading velocity throws.
        playerSpeed = Players[Constants.activePlayer].GetComponent<Rigidbody>().velocity;
        playerPositionForEffect = playerPosition;
        // The effect point is offset by one unit along Vector3.forward expressed in this
        // GameManager's local space, not the vehicle's. With an unrotated GameManager that is
        // world +Z, so a player at (10, 4, 0) spawns the effect at (10, 4, 1).
        playerPositionForEffect += this.transform.InverseTransformDirection(Vector3.forward);

        //Deactivate the player.
        Players[Constants.activePlayer].transform.root.gameObject.SetActive(false);

        //Stop the camera.
        GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");

        //Show the swap effect.
        Instantiate(Effect, playerPositionForEffect, EffectRotation);

        //Activate the another player.
        Players[playerToSwap].transform.root.gameObject.SetActive(true);

        //Update the active player.
        Constants.activePlayer = playerToSwap;
        // Position and heading are applied after the incoming root is activated and
        // Constants.activePlayer is updated, so the next swap reads from this player. Earlier, the
        // camera gets a StopCamera message, which with SendMessage's default options needs a
        // receiver on the MainCamera object. The effect uses the prefab Start loaded, so Start
        // must have run first.
        Players[playerToSwap].transform.position = playerPosition;
        // eulerAngles rebuilds the full rotation from the saved angles, so the incoming player
        // faces the way the outgoing one did. The transform changed is the Players entry's own,
        // which may be a child under the root that was just activated.
        Players[playerToSwap].transform.eulerAngles = playerRotaton;
        // The saved velocity replaces whatever velocity the incoming body still has, so it
        // carries on the old vehicle's motion.
        Players[playerToSwap].GetComponent<Rigidbody>().velocity = playerSpeed;
    }

    #endregion

    #endregion

}
