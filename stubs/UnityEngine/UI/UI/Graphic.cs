// Stand-in for UnityEngine.UI.Graphic: colour, material and dirty-material callbacks of a UI element; draws nothing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material DefaultUiMaterial;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;

        private UnityAction DirtyMaterialCallback;

        public virtual Material defaultMaterial
        {
            get
            {
                if (DefaultUiMaterial == null)
                {
                    DefaultUiMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                }
                return DefaultUiMaterial;
            }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value)
                {
                    return;
                }
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Material materialForRendering
        {
            get
            {
                var result = material;
                foreach (var modifier in GetComponents<IMaterialModifier>())
                {
                    if (!(modifier is Behaviour behaviour) || behaviour.isActiveAndEnabled)
                    {
                        result = modifier.GetModifiedMaterial(result);
                    }
                }
                return result;
            }
        }

        public virtual Texture mainTexture
        {
            get { return material != null && material.mainTexture != null ? material.mainTexture : Texture2D.whiteTexture; }
        }

        /// <summary>
        /// Stores only; Unity's setter also dirties the vertices when the colour changes.
        /// </summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        /// <summary>
        /// Only raises the material callback; Unity's SetAllDirty also dirties the layout and the
        /// vertices.
        /// </summary>
        public virtual void SetAllDirty()
        {
            SetMaterialDirty();
        }

        /// <summary>
        /// Runs even when the graphic is inactive; Unity's returns early then, and otherwise also
        /// queues a rebuild.
        /// </summary>
        public virtual void SetMaterialDirty()
        {
            DirtyMaterialCallback?.Invoke();
        }

        public void RegisterDirtyMaterialCallback(UnityAction action)
        {
            DirtyMaterialCallback += action;
        }

        public void UnregisterDirtyMaterialCallback(UnityAction action)
        {
            DirtyMaterialCallback -= action;
        }
    }
}
