/*
 * Wraps a RectTransform together with a shared UIContext so UI code can walk a hierarchy by path
 * or by child index, look up Text, Button and Image components, spawn prefabs under a node and
 * attach pointer handlers. Every adapter produced from another one passes its context along, which
 * is how click handlers reach context.audioClick. Geometry helpers climb to the hierarchy root and
 * treat it as the Canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Common.UI{
	public class UIAdapter{
		public UIContext context;
		public RectTransform transform;
		/// <summary>
		/// Uses Transform.Find with a path relative to this node; on a miss it only logs a warning
		/// and still returns an adapter whose transform is null, so a typo surfaces later when that
		/// adapter is used.
		/// </summary>
		public UIAdapter this[string path]{
			get{
				var t = this.transform.Find (path) as RectTransform;
				if (t == null) {
					Debug.LogWarning (string.Format ("UIAdapter cannot find element {0}", path));
				}
				return new UIAdapter{context = context,transform = t};
			}
		}
		public UIAdapter[] children(){
			var result = new UIAdapter[this.transform.childCount];
			for (int i = 0; i < result.Length; i++) {
				result [i] = new UIAdapter {
					context = this.context,
					transform = this.transform.GetChild (i) as RectTransform
				};
			}
			return result;
		}


		public UIAdapter instantiate(GameObject prefab){
			GameObject created = GameObject.Instantiate (prefab);
			var t = created.transform as RectTransform;
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position under the new parent.
			t.SetParent (this.transform, false);
			return new UIAdapter{ context = this.context, transform = t };

		}

		/// <summary>
		/// A missing resource is logged and the null prefab is still handed to instantiate, so the
		/// call does not return normally.
		/// </summary>
		public UIAdapter instantiate(string resourcePath){
			GameObject prefab = Resources.Load<GameObject> (resourcePath);
			if (prefab == null) {
				Debug.LogError (string.Format ("Cannot find resource '{0}'", resourcePath));
			}
			return instantiate (prefab);
		}


		/// <summary>
		/// Checks this node first and then its descendants, so for example text on a button adapter
		/// finds the Text label nested inside the button.
		/// </summary>
		public T getComponent<T>(){
			T result = transform.GetComponent<T> ();
			if (result == null) {
				result = transform.GetComponentInChildren<T> ();
			}
			if (result == null) {
				Debug.LogWarningFormat ("UIAdapter {0} has no {1} component",this.transform.name,typeof(T).Name);
			}
			return result;
		}

		public Text text{
			get {
				return getComponent<Text> ();
			}
		}
		public Button button{
			get {
				return getComponent<Button> ();
			}
		}
		public Image image{
			get {
				return getComponent<Image> ();
			}
		}
		/// <summary>
		/// canvas and canvasSize depend on this: they assume the topmost transform is a
		/// RectTransform that carries the Canvas.
		/// </summary>
		public RectTransform rootTransform{
			get{
				Transform result = this.transform;
				while (result.parent != null) {
					result = result.parent;
				}
				return result as RectTransform;
			}
		}
		public Canvas canvas{
			get{
				return this.rootTransform.GetComponent<Canvas> ();
			}
		}

		public Vector2 canvasSize{
			get{
				return this.rootTransform.rect.size;
			}
		}

		/// <summary>
		/// Corners 0 and 2 are the bottom-left and top-right world corners, divided by the canvas
		/// scale factor; with scaleFactor 2 and corner x values 100 and 300 the result has x 50 and
		/// width 100.
		/// </summary>
		public Rect rect{
			get {
				Vector3[] corners = new Vector3[4];
				this.transform.GetWorldCorners (corners);
				var canvasScaleFactor = 1 / this.canvas.scaleFactor;
				Rect result = new Rect (corners [0].x * canvasScaleFactor, corners [0].y * canvasScaleFactor,
					(corners [2].x - corners [0].x) * canvasScaleFactor, (corners [2].y - corners [0].y) * canvasScaleFactor);
				return result;
			}
		}

		public void hide(){
			this.transform.gameObject.SetActive (false);
		}
		public void show(bool show = true){
			this.transform.gameObject.SetActive (show);
		}

		/// <summary>
		/// RemoveAllListeners makes each call replace the previous handler rather than stacking
		/// another one; the click sound plays only when context, its audioClick and audio are all
		/// non-null.
		/// </summary>
		public void onClick(Action action,object audio = null){
			if (transform == null) {
				return;
			}
			Button b = this.button;
			if (b != null) {
				b.onClick.RemoveAllListeners ();
				b.onClick.AddListener (delegate {
					if (context!=null && context.audioClick!=null && audio != null){
						context.audioClick(audio);
					}
					action();
				});
			}
		}

		/// <summary>
		/// Returns the existing component or adds one, and returns null on an adapter whose path
		/// lookup failed.
		/// </summary>
		private T needComponent<T>()where T:Component{
			if (this.transform == null) {
				return null;
			}
			if (this.transform.GetComponent<T> () == null) {
				return this.transform.gameObject.AddComponent<T> ();
			}
			return this.transform.GetComponent<T> ();
		}




		/// <summary>
		/// Unlike onClick, every call appends a new trigger entry, so registering onEnter twice
		/// runs both actions.
		/// </summary>
		private void addEventTrigger(EventTriggerType type,System.Action action){
			EventTrigger et = this.needComponent<EventTrigger>();
			if (et != null) {
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = type;
				entry.callback.AddListener((eventData)=>{ action(); });
				et.triggers.Add (entry);
			}
		}

		public void onEnter(Action action){
			addEventTrigger (EventTriggerType.PointerEnter, action);
		}
		public void onExit(Action action){
			addEventTrigger (EventTriggerType.PointerExit, action);
		}
		public void onDown(Action action){
			addEventTrigger (EventTriggerType.PointerDown,action);
		}
		public void onUp(Action action){
			addEventTrigger (EventTriggerType.PointerUp, action);
		}

		public void clear(){
			// Walks from the last child down to index 0.
			for (int i = this.transform.childCount; i-- > 0; ) {
				GameObject.Destroy (this.transform.GetChild (i).gameObject);
			}
		}



		public bool _dimmed = true;
		private static UnityEngine.Color dimmedColor = new Color (1, 1, 1, 0.5f);
		/// <summary>
		/// Only the setter changes the image colour, so _dimmed starting true has no visual effect
		/// until dimmed is assigned; true gives white at half alpha.
		/// </summary>
		public bool dimmed{
			set{
				_dimmed = value;
				this.image.color = value ? dimmedColor: UnityEngine.Color.white;
			}
		}
		public UIAdapter(){
		}
	}
}
