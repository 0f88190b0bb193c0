/*
 * Handles the two buttons of a quit dialog by name: Quit closes the application and Cancel
 * destroys the whole dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuitButtonListener : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => OnClick(this.gameObject.name));
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnClick(string name)//for quit and cancel
    {

        {

            switch (name)
            {
                case "Quit":
                    {
                        Application.Quit();
                        break;
                    }
                case "Cancel":
                    {
                        // transform.root is the top of this hierarchy, so the entire dialog goes,
                        // not just this button. Application.Quit above has no effect in the
                        // editor.
                        Destroy(transform.root.gameObject);
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

        }
    }
}
