/*
 * Each frame, if the first-person camera object exists, turns this object to face the way that
 * camera faces.
 */
using UnityEngine;

public class BillBoard_Cam_Facing : MonoBehaviour
{
	public  Camera m_Camera;
	void Update(){	
		if (GameObject.Find("FPSController(Clone)/FirstPersonCharacter")!= null)
		{       
			m_Camera = GameObject.Find("FPSController(Clone)/FirstPersonCharacter").GetComponent<Camera>();
			// Looking at a point one unit along the camera's forward keeps this object parallel to
			// the camera plane instead of pointing at the camera position.
			transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,	m_Camera.transform.rotation * Vector3.up);		
		}

	}
}
