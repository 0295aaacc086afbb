// Engine stand-in: UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage) keeping the values set on them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string textValue = "";
        public virtual string text { get => textValue; set => textValue = value ?? ""; }
        public Font font { get; set; }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        // Sizes the RectTransform to the sprite's pixel size.
        public virtual void SetNativeSize()
        {
            // The pixel rect is used as it is; Unity also divides by the sprite's pixels per unit
            // over the canvas reference value and sets anchorMax to anchorMin.
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        public virtual void SetNativeSize()
        {
            if (texture != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }
}
