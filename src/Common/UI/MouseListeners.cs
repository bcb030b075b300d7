/*
 * Forwards Unity's collider mouse callbacks for this object to UnityEvents assigned in the
 * inspector. Each event is suppressed while the pointer, or any touch, is over an EventSystem
 * object such as a UI element, so clicks on overlaying UI do not reach the world object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Common.UI
{
[AddComponentMenu("GalbeVel/Mouse Listeners")]
public class MouseListeners : MonoBehaviour
{
    public UnityEvent onClick;
    public UnityEvent onMouseDown;
    public UnityEvent onMouseUp;
    public UnityEvent onDownEnter;

    void OnMouseUpAsButton()
    {
        if (!IsPointerOverGameObject())
            onClick.Invoke();
    }

    void OnMouseDown()
    {
        if (!IsPointerOverGameObject())
            onMouseDown.Invoke();
    }

    void OnMouseUp()
    {
        if (!IsPointerOverGameObject())
            onMouseUp.Invoke();
    }

    /// <summary>
    /// Fires onDownEnter only when the pointer enters while a touch or the left button is held, as
    /// during a drag.
    /// </summary>
    void OnMouseEnter()
    {
        if (!IsPointerOverGameObject())
        {
            if (Input.touchCount > 0 || Input.GetMouseButton(0))
                onDownEnter.Invoke();
        }
    }

    /// <summary>
    /// With a TouchInputModule each touch is checked by fingerId, and with no touches this returns
    /// false; other modules use the mouse pointer check.
    /// </summary>
    bool IsPointerOverGameObject()
    {
        if (EventSystem.current.currentInputModule is TouchInputModule)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.touches[i];
                if (EventSystem.current.IsPointerOverGameObject(t.fingerId))
                {
                    return true;
                }
            }
        }
        else
        {
            return EventSystem.current.IsPointerOverGameObject();
        }

        return false;
    }
}

}
