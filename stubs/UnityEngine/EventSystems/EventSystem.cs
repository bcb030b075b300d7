// Stand-in for the Unity engine: EventSystem. There is no pointer ray casting: the host says
// whether the pointer is over UI through pointerOverGameObject.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_current;

        /// <summary>
        /// Never null: the first active one, else a new object "EventSystem" with an
        /// EventSystem and a StandaloneInputModule (in the active scene).
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_current == null || !s_current.gameObject.activeInHierarchy)
                    s_current = FindObjectOfType<EventSystem>();
                if (s_current == null)
                {
                    var go = new GameObject("EventSystem");
                    s_current = go.AddComponent<EventSystem>();
                    go.AddComponent<StandaloneInputModule>();
                }
                return s_current;
            }
            set { s_current = value; }
        }

        /// <summary>Set by the host: whether the pointer is over a UI element.</summary>
        public bool pointerOverGameObject;

        /// <summary>The input module on this object, while it is enabled.</summary>
        public BaseInputModule currentInputModule
        {
            get
            {
                var module = GetComponent<BaseInputModule>();
                return module != null && module.enabled ? module : null;
            }
        }

        public bool IsPointerOverGameObject() => pointerOverGameObject;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverGameObject;
    }
}
