/*
 * On Awake, instantiates the assigned menu UI prefab once per component instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneLoader : MonoBehaviour{
	public GameObject menuUI;
	GameObject m_Go = null;
	void Awake () {
		if (m_Go == null) {
			m_Go = GameObject.Instantiate (menuUI);
		}

	}

}
