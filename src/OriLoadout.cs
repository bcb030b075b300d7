/*
 * Holds prefabs assigned in the inspector for start, straight, left, right, finish and
 * measure-point pieces.
 */
using UnityEngine;


public class OriLoadout : MonoBehaviour
{
    public GameObject OristartPrefab;
    public GameObject OristraightPrefab;
    public GameObject OriLeftPrefab;
    public GameObject OriRightPrefab;
    public GameObject OrifinishPrefab;
    public GameObject OriMeasurePointPrefab;
}
