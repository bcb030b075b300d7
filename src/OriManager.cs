/*
 * Runs a pointing-to-target measurement as a static state machine that Update advances only while
 * RunManager is true. The Free state never leaves on its own; writing InitiateMeasure to gamestate
 * starts a measure point. Movement is then locked and one frame later the state moves to Measure1,
 * which scores the first pointing answer in coins when Space is pressed. Measure2 fades the wall
 * materials and waits for a second, precise answer within angleTolerance. FinishMeasure restores
 * movement and the wall material values recorded at Start.
 */
using UnityEngine;

public class OriManager : MonoBehaviour {
	public Material[] wallMaterials;
	/// <summary>
	/// Alpha at which the fade stops; walls start at alpha 1 and lose 2 per second, so the default
	/// 0.45 is reached after about 0.275 seconds.
	/// </summary>
	public float transparencyLevel = 0.45f;
	private bool increaseTransparency;
	/// <summary>
	/// InitialMaterialProperty sets these from the last material in its loop, so they become mode 0
	/// and alpha 1; ResetMaterialProperty then applies them to every material.
	/// </summary>
	private float matRenderMode;
	private float matAlphaChannelVal;
	private bool isWallTransparent;
	public float summedDeviations;
	public float deviationAngle;
	public float pointingAnswer;
	/// <summary>
	/// One answer per measure point, stored at index measurepointnumber - 1. Its length of five is
	/// also the fixed divisor in CalculateAverageDeviations.
	/// </summary>
	public static float[] ListofMeasureanswers = new float[5];
	private GameObject player;
	private GameObject targetObject;
	private GameObject pointingstick;
	public enum OriState
	{
		Free, 
		InitiateMeasure,
		Measure1, 
		Measure2, 
		FinishMeasure, 
	}
	/// <summary>
	/// Static so OriUI and other scripts can read or set the current phase.
	/// </summary>
	public static OriState gamestate = OriState.Free;
	public static bool inmeasuringphase = false;
	public static bool RunManager = false;

	public float StartMessageDuration = 5.0f;
	public bool DisplayStatMessage = true;

	private float StartTimeOri;
	private float angleTolerance = 25f; // The allowed angle of error on the second measurepoint
	/// <summary>
	/// Incremented on entering each measure point and used as a one-based index into
	/// ListofMeasureanswers, so it must stay within 1 to 5.
	/// </summary>
	public int measurepointnumber;
	/// <summary>
	/// Gains one "Measurepoint n = angle : " entry for each answer confirmed in Measure1.
	/// </summary>
	public static string measurementLog = string.Empty;
	/// <summary>
	/// Setting it to true makes the next Update call Mat_RenderModeToOpague and clear the flag
	/// again.
	/// </summary>
	public static bool resetToOpague = false;

	public UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpsscript;

	void Start () {
		InitialMaterialProperty ();
		Mat_RenderModeToOpague ();
		DisplayStatMessage = true;
		StartTimeOri = Time.time;
		HideDirectionArrows();
	}

	void Update () {
		if (RunManager == true) 
		{
		Gameupdate();
		}

		if (resetToOpague == true) 
		{
			Mat_RenderModeToOpague();
			resetToOpague = false;		}
	
	}

	public void Gameupdate()
	{
		switch (gamestate) {

		case OriState.Free:
			inmeasuringphase = false;
			GameObject.Find ("PointingStick").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("Hand").GetComponent<Renderer> ().enabled = false;
			StartMessage ();
			break;

		case OriState.InitiateMeasure:
			measurepointnumber++;
			GameObject.Find ("PointingStick").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("Hand").GetComponent<Renderer> ().enabled = true;
			// The player object is looked up by name on each use rather than cached.
			fpsscript = GameObject.Find ("FPSController(Clone)").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ();
			fpsscript.lockmovement ();
			gamestate = OriState.Measure1;
			HideDirectionArrows();
			break;

		case OriState.Measure1:
			CalculateAngle();
			pointingAnswer = deviationAngle;
			// Runs every frame in Measure1, so the slot always holds the latest angle, even before
			// Space is pressed.
			ListofMeasureanswers [measurepointnumber-1] = pointingAnswer;
			// Angles below 30 earn 2 coins, between 30 and 60 earn 1, above 60 earn none; for
			// example 45 degrees gives 1 coin. An angle of exactly 30 or 60 matches none of the
			// three checks, so Space leaves the state unchanged.
			if (pointingAnswer < 30 && Input.GetKeyDown (KeyCode.Space)){
				Debug.Log ("confirmed");
				Debug.Log (pointingAnswer + "=pointingAnswer");
				Debug.Log ("earn 2 coins");
				App.model.currentSession.inventoryCoins = App.model.currentSession.inventoryCoins + 2;
				App.ui.TwoPointUp_Animation ();
				AudioSystem.PlayTune = "twoCoin";
				gamestate = OriState.Measure2;
				measurementLog = measurementLog + "Measurepoint " + measurepointnumber.ToString() + " = " + pointingAnswer.ToString() + " : ";
				Debug.Log (measurementLog);
			}
			if (pointingAnswer < 60 && pointingAnswer > 30 && Input.GetKeyDown (KeyCode.Space)){
				Debug.Log ("confirmed");
				Debug.Log (pointingAnswer + "=pointingAnswer");
				Debug.Log ("earn 1 coins");
				App.model.currentSession.inventoryCoins = App.model.currentSession.inventoryCoins + 1;
				App.ui.PointUp_Animation ();
				AudioSystem.PlayTune = "oneCoin";
				gamestate = OriState.Measure2;
				measurementLog = measurementLog + "Measurepoint " + measurepointnumber.ToString() + " = " + pointingAnswer.ToString() + " : ";
				Debug.Log (measurementLog);
			}
			if (pointingAnswer > 60 && Input.GetKeyDown (KeyCode.Space)){
				Debug.Log ("confirmed");
				Debug.Log (pointingAnswer + "=pointingAnswer");
				Debug.Log ("earn 0 coins");
				AudioSystem.PlayTune = "loseCoin";
				gamestate = OriState.Measure2;
				measurementLog = measurementLog + "Measurepoint " + measurepointnumber.ToString() + " = " + pointingAnswer.ToString() + " : ";
				Debug.Log (measurementLog);
			}

			break;

		case OriState.Measure2:
			// Wall alpha falls at 2 per second until the walls are transparent (transparencyLevel).
			// On the Standard shader, _Mode 3 is Transparent and 2 is Fade.
			if (!isWallTransparent)
				Mat_RenderModeToTranparent ();
			// Until the walls count as transparent, each frame switches the materials to mode 3
			// and sets increaseTransparency again, so the alpha keeps stepping down.
			if (increaseTransparency)
				IncreaseTransparency ();
			CalculateAngle();

			// Space is ignored while the deviation exceeds 25 degrees, keeping the state in
			// Measure2 until the player points closely enough.
			if (Input.GetKeyDown (KeyCode.Space) && deviationAngle <= angleTolerance){
				Debug.Log ("adjusted");
					gamestate = OriState.FinishMeasure;
					ShowDirectionArrows();
				}
			break;

		case OriState.FinishMeasure:
			Debug.Log ("FinishMeasure");
			fpsscript = GameObject.Find ("FPSController(Clone)").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ();
			fpsscript.freemovement ();
			GameObject.Find ("PointingStick").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("Hand").GetComponent<Renderer> ().enabled = false;
			// Also clears isWallTransparent, so the next Measure2 switches modes and fades again
			// from the restored alpha.
			ResetMaterialProperty ();
			gamestate = OriState.Free;
			break;
		}
	}

	/// <summary>
	/// Sets increaseTransparency so that IncreaseTransparency starts stepping the alpha down.
	/// </summary>
	private void Mat_RenderModeToTranparent()
	{
		for (int i = 0; i < wallMaterials.Length; i++) 
		{
			wallMaterials [i].SetFloat ("_Mode", 3);
		}
		increaseTransparency = true;
	}

	/// <summary>
	/// Only changes the mode and stops any fade in progress; alpha values are left as they are.
	/// </summary>
	private void Mat_RenderModeToOpague()
	{
		for (int i = 0; i < wallMaterials.Length; i++) 
		{
			wallMaterials [i].SetFloat ("_Mode", 2);
		}
		increaseTransparency = false;
	}

	/// <summary>
	/// Each call lowers every material's alpha by twice the frame time, about 0.033 per frame at 60
	/// fps. Only the last material's alpha decides when to stop, and it is not clamped, so it can
	/// end slightly below transparencyLevel.
	/// </summary>
	private void IncreaseTransparency()
	{
		var lastAlpha =  0.0f;
		for (int i = 0; i < wallMaterials.Length; ++i) 
		{
			Color color = wallMaterials [i].color;
			float alpha = wallMaterials [i].color.a;
			alpha -= Time.deltaTime * 2;
			color.a = alpha;
			wallMaterials [i].color = color;
			lastAlpha = alpha;
			}
		
			if(lastAlpha <= transparencyLevel) 
			{
				increaseTransparency = false;
				isWallTransparent = true;
			}
	}

	/// <summary>
	/// Forces mode 0 and full alpha before recording them; with an empty array the recorded values
	/// keep their default of 0.
	/// </summary>
	private void InitialMaterialProperty()
	{
		for (int i = 0; i < wallMaterials.Length; i++) 
		{
			wallMaterials [i].SetFloat ("_Mode", 0);
			Color color = wallMaterials [i].color;
			color.a = 1.0f;
			wallMaterials [i].color = color;

			matRenderMode = wallMaterials [i].GetFloat ("_Mode");
			matAlphaChannelVal = wallMaterials [i].color.a;
		}
	}
	
	private void ResetMaterialProperty()
	{
		isWallTransparent = false;
		for (int i = 0; i < wallMaterials.Length; i++) 
		{
			wallMaterials [i].SetFloat ("_Mode", matRenderMode);
			Color color = wallMaterials [i].color;
			color.a = matAlphaChannelVal;
			wallMaterials [i].color = color;
		}
	}

	/// <summary>
	/// Flattening the player and the target to the stick end's height makes the angle horizontal
	/// only. Vector3.Angle is unsigned, from 0 to 180, so a target straight ahead with the stick
	/// pointing 90 degrees to the left or the right gives 90 either way.
	/// </summary>
	private void CalculateAngle()
	{
		GameObject player = GameObject.Find ("FPSController(Clone)");
		GameObject targetObject = GameObject.Find ("Ego_Ori_OrientationPoint");
		GameObject stickEnd = GameObject.Find ("StickEnd");

		Vector3 player_Position = player.transform.position; 
		Vector3 targetObject_Position = targetObject.transform.position;
		Vector3 stickEnd_Position = stickEnd.transform.position;
		player_Position.y = stickEnd_Position.y;
		targetObject_Position.y = stickEnd_Position.y;
		Vector3 stickVectorPosition = stickEnd_Position - player_Position;
		Vector3 targetVectorPosition = targetObject_Position - player_Position;
		deviationAngle = Vector3.Angle (targetVectorPosition, stickVectorPosition);
	}
	/// <summary>
	/// Always divides by the array length of 5, counting unfilled slots as 0: answers 10, 20 and 30
	/// with two slots unfilled give 60 / 5 = 12.
	/// </summary>
	public static void CalculateAverageDeviations () {
		
		float scores = 0;
		
		for (var i = 0; i < ListofMeasureanswers.Length; i++) 
		{
			scores += ListofMeasureanswers[i];
			Debug.Log(" arraynumber" + i + "=" + ListofMeasureanswers[i]  );
		}
		float average = scores / ListofMeasureanswers.Length;
		Log.LogAVPointDev = average;
		Debug.Log ("Log.LogAVPointDev =" + Log.LogAVPointDev);
	}

	/// <summary>
	/// Called each frame in Free; it clears DisplayStatMessage once StartMessageDuration seconds
	/// have passed since Start.
	/// </summary>
	private void StartMessage(){
		if (DisplayStatMessage == true) {
			if (Time.time - StartTimeOri >= StartMessageDuration) {
				DisplayStatMessage = false;
			}
		}
	}

	private void ShowDirectionArrows()
	{
		var arrows = GameObject.FindGameObjectsWithTag("DirectionArrow");  
		foreach(var arrow in arrows)
		{
			arrow.GetComponent<Renderer> ().enabled = true;
		}
	}

	/// <summary>
	/// Static so other scripts can call it; it only disables the renderers, so the tagged objects
	/// stay active.
	/// </summary>
	public static void HideDirectionArrows()
	{
		var arrows = GameObject.FindGameObjectsWithTag("DirectionArrow");  
		foreach(var arrow in arrows)
		{
			arrow.GetComponent<Renderer> ().enabled = false;
		}
	}
}
