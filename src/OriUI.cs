/*
 * Shows the pointing instructions. Start finds the text and bar objects and sets the opening
 * message, then Update polls OriManager.gamestate and changes the text for InitiateMeasure and
 * Measure2 and hides the bar at FinishMeasure.
 */
using UnityEngine;
using UnityEngine.UI;

public class OriUI : MonoBehaviour {
	public GameObject OriText;
	public GameObject OriTextBar;
	void Start () {
		OriText = GameObject.Find ("OriText");
		OriTextBar = GameObject.Find("OriTextBar");
		Text textUI = OriText.GetComponent<UnityEngine.UI.Text> ();
			textUI.text = "Onthoud de locatie van de Ingang. Behoud uw richtingsgevoel";
		OriTextBar.SetActive (true);
	}
	
	void Update () {
		// Free and Measure1 have no branch here, so whichever text was set last stays visible
		// through them.
		if (OriManager.gamestate == OriManager.OriState.InitiateMeasure) {
			Text textUI = OriText.GetComponent<UnityEngine.UI.Text> ();
			textUI.text = "Wijs naar de ingang en druk op SPATIE";
			OriTextBar.SetActive (true);

		}
		if (OriManager.gamestate == OriManager.OriState.Measure2) {
			Text textUI = OriText.GetComponent<UnityEngine.UI.Text> ();
			textUI.text = "U kunt zich nu heroriënteren. Wijs precies naar de ingang en druk nogmaals op SPATIE";
			OriTextBar.SetActive (true);

		}
		
		if (OriManager.gamestate == OriManager.OriState.FinishMeasure) {
			Text textUI = OriText.GetComponent<UnityEngine.UI.Text> ();
			textUI.text = string.Empty;
			OriTextBar.SetActive (false);
		}

	}
}
