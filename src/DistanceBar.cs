using UnityEngine;
using UnityEngine.UI;

public class DistanceBar : MonoBehaviour {
	public GameObject DistanceBarObject;       // Reference to the GameObject that contains the bar
	public float myDistance = 1;              // Variable used to save the percentage that needs to be shown by the bar
	// Use this for initialization
	void Start () {
		// Shows the bar at full length until the first Update.
		DistanceBarObject.transform.localScale = new Vector3(1, DistanceBarObject.transform.localScale.y, DistanceBarObject.transform.localScale.z);
		        // To start the bar is set to 100% locally set by X = 1
	}
	
	// Update is called once per frame
	void Update () {
		// Used directly as the X scale, so the value must be a fraction in 0..1. For example, 0.25
		// shows a quarter-length bar.
		myDistance = Controller.PercentageOfPath;
		DistanceBarObject.transform.localScale = new Vector3(myDistance, DistanceBarObject.transform.localScale.y, DistanceBarObject.transform.localScale.z);
		//Method to calculate the local X of the bar in the interval <0,1>
	}
}
