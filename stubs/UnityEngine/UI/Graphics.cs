// Stand-in for the Unity engine: UI graphics (Graphic, MaskableGraphic, Image, Text). Nothing is
// drawn; the host's `show` reads Text.text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
