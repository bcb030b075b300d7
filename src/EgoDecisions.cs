/*
 * Holds inspector references to start, straight, junction, dead-end and finish prefabs.
 */
using UnityEngine;

public class EgoDecisions : MonoBehaviour {
	public GameObject startPrefab;
	public GameObject straightPrefab;
	public GameObject junctionPrefab;
	public GameObject deadEndPrefab;
	public GameObject finishPrefab;
}
