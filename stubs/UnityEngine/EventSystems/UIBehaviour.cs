// Stand-in for the Unity engine: UIBehaviour (base of the UI components) and the input modules.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Enabled and on an active object.</summary>
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public abstract class BaseInputModule : UIBehaviour { }
    public abstract class PointerInputModule : BaseInputModule { }

    /// <summary>Mouse and keyboard: the module a lazily made EventSystem gets.</summary>
    public class StandaloneInputModule : PointerInputModule { }

    /// <summary>Touch input; with it the game checks the pointer per finger.</summary>
    public class TouchInputModule : PointerInputModule { }
}
