using UnityEngine;

/// <summary>
/// Vehicle selection buttons. A vehicle's button is named by its number and sets Constants.CurrentCar;
/// BackButton returns to game-mode selection and NextButton opens the chosen world's level list.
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
		int car;
		switch (this.gameObject.name)
		{
			case "BackButton":
				InitializeMenu();
				break;
			case "NextButton":
				InitializeLevelMenu();
				break;
			default:
				if (int.TryParse(this.gameObject.name, out car))
				{
					Constants.CurrentCar = car;
				}
				break;
		}
		}

	void InitializeMenu(){
		Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
		Instantiate(Resources.Load("Menu/GameModeSelection"));
	}

	void InitializeLevelMenu(){
		Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
		if (Constants.scenetoload == 1)
		{
			Instantiate(Resources.Load("Menu/LevelSelection"));
		}
		else if (Constants.scenetoload == 2)
		{
			Instantiate(Resources.Load("Menu/LevelSelectionJungle"));
		}
		else if (Constants.scenetoload == 3)
		{
			Instantiate(Resources.Load("Menu/LevelSelectionKnight"));
		}
		}
}
