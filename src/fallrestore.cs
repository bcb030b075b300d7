using UnityEngine;

public class fallrestore : MonoBehaviour
{
    GameObject fallingobject;
    // Use this for initialization
    void Start()
    {

        fallingobject = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Anything that drops below y = -2 is placed back at height 1, keeping its x and z.
        if (fallingobject.transform.position.y < -2)
        {
            fallingobject.transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
        }
    }
}
