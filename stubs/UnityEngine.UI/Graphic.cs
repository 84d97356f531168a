// Stand-in for Unity's UI graphics (Graphic, MaskableGraphic, Image, RawImage): they hold their colour, sprite or
// texture and material; nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        static Material s_DefaultMaterial;

        public Color color = Color.white;
        public bool raycastTarget = true;
        [SerializeField] Material m_Material;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The material set, else one shared default material (never null, as a graphic always draws with one).</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (s_DefaultMaterial == null)
                {
                    s_DefaultMaterial = (Material)Activator.CreateInstance(typeof(Material), true);
                    s_DefaultMaterial.name = "Default UI Material";
                }
                return s_DefaultMaterial;
            }
            set { m_Material = value; }
        }

        /// <summary>Sizes the rect to the graphic's own size; a plain graphic has none.</summary>
        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        public override void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
