using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed;
    public Vector3 axis = Vector3.up;

	/// <summary>
	/// Scaling by deltaTime makes speed degrees per second around axis.
	/// </summary>
	void Update ()
    {
        transform.Rotate(axis, speed * Time.deltaTime);
	}
}
