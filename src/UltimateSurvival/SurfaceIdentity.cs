/*
 * Unity component, required to sit on an object with a Collider, that holds a texture assigned in
 * the inspector or through a plain read/write property.
 */
using UnityEngine;

namespace UltimateSurvival
{
    [RequireComponent (typeof(Collider))]
    public class SurfaceIdentity : MonoBehaviour
    {
        [SerializeField][Tooltip("The texture for this surface (useful when there's no renderer attached to check for textures).")]
        Texture m_Texture;

        #region Getter & Setter
        public Texture Texture {
            get {
                return m_Texture;
            }
            set {
                m_Texture = value;
            }
        }
        #endregion
    }
}
