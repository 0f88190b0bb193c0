/*
 * Shows a spinning icon, a fill bar and a percentage while the scene whose build index is
 * Constants.scenetoload loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Transform loadingIconCircle;
    public UISprite loadingBar;
    public UILabel loadingProgress;

    AsyncOperation async = null;

	// Use this for initialization
	void Start () 
    {
        // StartCoroutine runs LoadLevel right away up to its first yield, so async is set before
        // the first Update reads it.
        StartCoroutine("LoadLevel");
	}
	
	// Update is called once per frame
	void Update () 
    {
        loadingIconCircle.Rotate(0, 0, -1);
        loadingBar.fillAmount = async.progress;
        loadingProgress.text = string.Format("{0:N0}%", async.progress * 100);
	}

    IEnumerator LoadLevel()
    {
        async = SceneManager.LoadSceneAsync(Constants.scenetoload);
        yield return async;
    }
}
