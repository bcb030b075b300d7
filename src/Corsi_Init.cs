/*
 * Holds inspector references to ten order objects and an array of location transforms.
 */
using UnityEngine;

public class Corsi_Init : MonoBehaviour {
	public GameObject Order1;
	public GameObject Order2;
	public GameObject Order3;
	public GameObject Order4;
	public GameObject Order5;
	public GameObject Order6;
	public GameObject Order7;
	public GameObject Order8;
	public GameObject Order9;
	public GameObject Orderx;
	public	Transform[] CorsiLocs;
}
