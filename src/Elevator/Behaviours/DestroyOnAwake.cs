/*
 * Removes its GameObject immediately on Awake, then logs Destroyed.
 */
using UnityEngine;

namespace Elevator.Behaviours
{
public class DestroyOnAwake : MonoBehaviour {

    void Awake()
    {
        DestroyImmediate(gameObject);
        Debug.Log("Destroyed");
    }
}

}
