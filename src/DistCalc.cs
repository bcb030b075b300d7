using UnityEngine;

public class DistCalc : MonoBehaviour {
	/// <summary>
	/// Static so that other scripts can read the total without a reference to this component.
	/// </summary>
	public static float DistanceTravelled = 0;          // Variable to keep track of the distance
	private GameObject player;                          //Reference to the player
	private Vector3 lastPosition;                       // Variable to keep track of the last Position
	public static bool StartDistCalc;

	// Use this for initialization
	void Start () {
		StartDistCalc = false;				// Set StartDistCalc to false. When set to true the calculation of the distance will start
		DistanceTravelled = 0;			// Set DistanceTravelled to 0
	}

	// Update is called once per frame
	void Update () {
		// Waits for the player clone to appear. The reset then sets StartDistCalc, so this branch
		// runs once per Start.
		if(GameObject.Find("FPSController(Clone)") != null && StartDistCalc == false)
		{                                                	// If StartDistCalc is false AND GAMEOBJECT = FPS Controller Clone

			ResetDistance();								// Reset the position and DistanceTravelled before the calculation starts
		}

		if(StartDistCalc == true)
		{                                                   // If StartDistCalc is true
            CalculateDistanceTravelled();                   // Calculate the DistanceTravelled
         }
		
	}

    /// <summary>
    /// Reset the distance of the participant.
    /// </summary>
	public void ResetDistance ()
	{
		GameObject player = GameObject.Find("FPSController(Clone)");
		StartDistCalc = true;
		lastPosition = player.transform.position;    		// Set the current position as the last position
		// The total starts at -0.99, so the first 0.99 units walked bring it back to zero.
		DistanceTravelled = -0.99f;
	}


	/// <summary>
	/// Calculates the distance travelled.
	/// </summary>
	public void CalculateDistanceTravelled()

    {     
   
        // The player clone must exist for as long as StartDistCalc is true.
        GameObject player = GameObject.Find("FPSController(Clone)");   
    
        // Sums the straight-line step made each frame. For example, moving 0.1 units per frame for
        // 50 frames adds 5.
        DistanceTravelled = DistanceTravelled + Vector3.Distance (player.transform.position, lastPosition); 
            // Set DistanceTravelled to itself + the value measured by: Distance(current position, last position)
        
        lastPosition = player.transform.position;                  
    }

}
