/*
 * Holds inspector-assigned arrays of landmark and thumbnail prefabs, their holder transforms, and
 * small, medium and large local landmark holders.
 */
using UnityEngine;

public class AlloDistal : MonoBehaviour {
	public GameObject[] landmarkPrefabs;
	public Transform[] landmarkHolders;
	public Transform[] thumbnailHolders;
	public GameObject[] thumbnailPrefabs;
	public GameObject[] localLandmarkHolderSmall;
	public GameObject[] localLandmarkHolderMedium;
	public GameObject[] localLandmarkHolderLarge;
}
