using UnityEngine;

/// <summary>
/// Keeps a zone id field while its handlers are empty.
/// </summary>
public class VahicleSelectionListener : MonoBehaviour {
private string zoneId = "rewardedVideo";
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {

			
	}

	void OnClick(){
		}

	void InitializeMenu(){
	}

	void InitializeLevelMenu(){
		}
}
