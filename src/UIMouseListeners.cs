/*
 * Forwards each of the five pointer callbacks that the event system delivers to this object to the
 * matching inspector-assigned UnityEvent, discarding the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMouseListeners:MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler,IPointerEnterHandler,IPointerExitHandler{
	public UnityEvent onClick;
	public UnityEvent onDown;
	public UnityEvent onUp;
	public UnityEvent onEnter;
	public UnityEvent onExit;
	/// <summary>
	/// Invoke on an unassigned UnityEvent field would throw, so each event must be set up, even if
	/// empty, before pointer input arrives.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData) {
		onClick.Invoke ();
	}
	public void OnPointerDown (PointerEventData eventData) {
		onDown.Invoke ();
	}
	public void OnPointerUp (PointerEventData eventData) {
		onUp.Invoke ();
	}
	public void OnPointerEnter (PointerEventData eventData) {
		onEnter.Invoke ();
	}
	public void OnPointerExit (PointerEventData eventData) {
		onExit.Invoke ();
	}
}
