using UnityEngine;

/// <summary>
/// Holds an axis field but does nothing each frame.
/// </summary>
public class SteeringControl : MonoBehaviour {

	private Vector2 axis;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
