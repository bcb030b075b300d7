using UnityEngine;

/// <summary>
/// Logs when an object named exactly "FPSController(Clone)" collides with this one.
/// </summary>
public class PlayerCollision : MonoBehaviour
{

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "FPSController(Clone)")
        {
            Debug.Log("bumper1hit");
        }
    }
}
