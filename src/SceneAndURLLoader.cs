/*
 * Offers public methods that load a scene by name or open a URL through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SceneAndURLLoader : MonoBehaviour {
	void Awake () {
	}

	public void SceneLoad(string sceneName)
	{

		SceneManager.LoadScene(sceneName);
	}

	public void LoadURL(string url)
	{
		Application.OpenURL(url);
	}
}
