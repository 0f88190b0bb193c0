/*
 * Controls how the player vehicle reacts to the level. It pins the vehicle near its starting
 * depth, and its trigger and collision handlers turn tagged objects into game over, level clear,
 * player swaps or scripted finish animations. Outcomes go through the shared Constants flags
 * isGameOver and isParkingComplete, which the handlers check so that later hits do not start
 * another outcome. Delays run through Invoke by method name, so renaming GameOver,
 * ParkingComplete, Anim or LoadFailMenu breaks those calls without any compile error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyCarControl : MonoBehaviour
{

    public AudioSource checkPointSound;
    Animator animator;
    bool AnimationState;

    GameObject spark;
    GameObject PlayAnimaton;

    UILabel checkPointLabel;

    public GameObject WaterSplash;
    Vector3 refferencPos;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        spark = Resources.Load("Spark") as GameObject;
        Constants.totalParkings = 0;
        refferencPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps movement in a plane: if z drifts more than 0.5 from the start, it snaps back. With
        // a start z of 2, a z of 2.4 is left alone, while 2.6 is reset to 2.
        if (transform.position.z > refferencPos.z + 0.5f || transform.position.z < refferencPos.z - 0.5f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, refferencPos.z);
        }
    }
    void OnTriggerEnter(Collider collider)
    {
        {
            if (collider.gameObject.tag == "Log")
            {
                // Turning kinematic off on the log's child rigidbody hands it over to physics once
                // the vehicle reaches it.
                collider.gameObject.GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
            if (collider.gameObject.tag == "lights")
            {
                collider.gameObject.SetActive(false);
                Destroy(collider.gameObject);
            }
            if (collider.gameObject.tag == "LeftBehind")
            {
                if (!Constants.isParkingComplete && !Constants.isGameOver)
                {
                    // Reason 1 makes RatingManager hide the time-out notice on the fail menu.
                    // Setting isGameOver now, before the delayed GameOver, stops later triggers
                    // from starting a second sequence.
                    Constants.gameOverReason = 1;
                    Constants.isGameOver = true;
                    Invoke("GameOver", 1.0f);
                }
            }
            if (collider.gameObject.tag == "Sea")
            {
                if (!Constants.isParkingComplete && !Constants.isGameOver)
                {
                    Constants.isGameOver = true;
                    Constants.gameOverReason = 1;
                    Instantiate(WaterSplash, transform.position, Quaternion.identity);
                    Invoke("GameOver", 1.0f);
                }
            }
            if (collider.gameObject.tag == "ParkingLot")
            {
                if (!Constants.isParkingComplete && !Constants.isGameOver)
                {
                    ParkingComplete();
                }

            }
            if (collider.gameObject.tag == "Player1")
            {

                // The slower time scale also stretches every Invoke delay in this class: at 0.7, 1
                // second of scaled time takes about 1.43 real seconds.
                Time.timeScale = 0.7f;
                Destroy(collider.gameObject);
                // SwapPlayer is reached by name through SendMessage on the GameManager object; the
                // value 1 or 2 identifies which pickup was hit.
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapPlayer", 1);
            }
            if (collider.gameObject.tag == "Player2")
            {

                Time.timeScale = 0.7f;
                Destroy(collider.gameObject);
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapPlayer", 2);
            }
            if (collider.gameObject.tag == "AnimTrigger" && !Constants.isGameOver)
            {
                // Scenes 1 and 4 play FinishLineAnim02 at once, send HideEveryThing, play
                // FinishLineAnim01 after 3 s and complete at 4.3 s. In those scenes
                // isParkingComplete stays false until then, so the game-over checks can still
                // fire. Scenes 2 and 3 set the flag immediately and complete at 3 s.
                if (Constants.scenetoload == 1)
                {
                    animator.SetBool("FinshLine", true);
                    animator.Play("FinishLineAnim02");
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
                    GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
                    Invoke("Anim", 3.0f);
                    Invoke("ParkingComplete", 4.3f);
                }
                else if (Constants.scenetoload == 2)
                {
                    animator.SetBool("FinshLine", true);
                    Constants.isParkingComplete = true;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
                    Invoke("Anim", 1.5f);
                    Invoke("ParkingComplete", 3.0f);


                }

                else if (Constants.scenetoload == 3)
                {
                    animator.SetBool("FinshLine", true);
                    Constants.isParkingComplete = true;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
                    Invoke("Anim", 1f);
                    Invoke("ParkingComplete", 3.0f);
                }


                if (Constants.scenetoload == 4) 
                {
                    animator.SetBool("FinshLine", true);
                    animator.Play("FinishLineAnim02");
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().enabled = false;
                    GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
                    Invoke("Anim", 3.0f);
                    Invoke("ParkingComplete", 4.3f);
                }
           }
        }

    }

    void Anim()
    {
        animator.Play("FinishLineAnim01");
    }
    void OnTriggerExit(Collider collider)
    {
    }
    /// <summary>
    /// Parenting to a platform makes the vehicle ride along with a moving platform. OnCollisionExit
    /// clears the parent when the platform ends contact.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Plateform")
        {
            transform.parent = collision.transform;
        }
        if (collision.gameObject.tag == "Hurdle")
        {
            // Unlike the trigger cases, a hurdle hit also sends StopCamera to the main camera
            // before the delayed GameOver.
            if (!Constants.isParkingComplete && !Constants.isGameOver)
            {
                GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
                Constants.isGameOver = true;
                Constants.gameOverReason = 1;
                Invoke("GameOver", 1.0f);
            }
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Plateform")
            transform.parent = null;
    }
    private void OnCollisionStay(Collision hit)
    {

        if (hit.gameObject.tag == "Tile")
        {
            // OnCollisionStay fires on every physics step of contact, so Fall is called repeatedly
            // while the vehicle stays on a tile, not just once.
            hit.gameObject.GetComponent<TileFallScript>().Fall();
        }
    }
    /// <summary>
    /// Called directly from the ParkingLot trigger and also through delayed Invoke. Making the
    /// rigidbody kinematic takes the vehicle out of physics before the clear menu appears.
    /// </summary>
    public void ParkingComplete()
    {

        Constants.isParkingComplete = true;
        GetComponent<Rigidbody>().isKinematic = true;
        Instantiate(Resources.Load("Menu/LevelClearMenu"));
        Constants.isParkingComplete = true;


    }
    /// <summary>
    /// Counting from the triggering hit, the fail menu appears after the 1 s Invoke to this method
    /// plus 1 s more, about 2 s of scaled time. Disabling the Player-tagged capsule collider stops
    /// it from touching further objects.
    /// </summary>
    public void GameOver()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        Constants.isGameOver = true;
        Invoke("LoadFailMenu", 1f);
    }

    void LoadFailMenu()
    {
        Instantiate(Resources.Load("Menu/LevelFailedMenu"));
    }
}
