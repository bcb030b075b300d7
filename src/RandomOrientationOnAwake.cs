using UnityEngine;

// Changes the object's y rotation to a random one on Start
public class RandomOrientationOnAwake : MonoBehaviour {

    void Start ()
    {
        // Random.value is in [0,1], so yaw is between 0 and 360 degrees.
        transform.rotation = Quaternion.Euler(0, Random.value * 360, 0);
    }
}
