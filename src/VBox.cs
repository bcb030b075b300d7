/*
 * Stacks the active children of a RectTransform from the top down. The first child's y is the
 * parent height minus that child's height, and each later child sits directly below the previous
 * one. A parent height of 100 with children 30 and 20 high gives y values of 70 and 50. Inactive
 * children are skipped and take no space.
 */
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class VBox : MonoBehaviour {

	public bool autoRefresh = false;
	public void RefreshChildPositions()
	{
		Rect rect= (transform as RectTransform).getLocalRect ();
		float height = rect.height;
		for (int i = 0; i < transform.childCount; i++) {
			RectTransform t = transform.GetChild (i) as RectTransform;
			if (t.gameObject.activeSelf) {
				Rect r = t.getLocalRect ();
				height -= r.height;
				r.y = height;
				t.setLocalRect (r);
			}
		}
	}

	/// <summary>
	/// ExecuteInEditMode lets this refresh the layout in the editor as well when autoRefresh is on.
	/// </summary>
	void Update () {
		if (autoRefresh) {
			RefreshChildPositions ();
		}
	}
}
