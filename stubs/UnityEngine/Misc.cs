// Stand-in for Unity's scene components, assets and inspector attributes; they hold state, nothing is drawn or played (engine stub; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public float[] layerCullDistances { get; set; } = new float[32];

        // One world unit is one pixel; the camera's position is the screen centre.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(position.x - c.x + Screen.width * 0.5f, position.y - c.y + Screen.height * 0.5f, position.z - c.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float _alpha = 1f;
        [SerializeField] private bool _interactable = true;
        [SerializeField] private bool _blocksRaycasts = true;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return _blocksRaycasts; }
            set { _blocksRaycasts = value; }
        }
    }

    public sealed class Animator : Behaviour
    {
        // Every trigger set, in order, for tests to read.
        public List<string> Triggers { get; } = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        /// <summary>
        /// A fixed 0 here, whatever the clip; Unity's AudioClip.length gives the clip's duration in
        /// seconds.
        /// </summary>
        public float length => 0f;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private float _volume = 1f;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // Nothing is heard here, and a placeholder clip has no samples, so the shot is over at once.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Stays true from Play until Stop, since nothing is simulated; in Unity a system that does
        /// not loop stops playing by itself once its particles have died.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) => SetPlaying(true, withChildren);

        public void Stop(bool withChildren = true) => SetPlaying(false, withChildren);

        private void SetPlaying(bool playing, bool withChildren)
        {
            foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                ps.isPlaying = playing;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Takes the size from a PNG header; the pixels are not kept, since nothing is drawn.
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted; Unity's LoadImage also reads JPG, which fails here.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        public Texture2D texture { get; private set; }

        /// <summary>
        /// The pivot argument is dropped and the sprite keeps no pivot, unlike Unity's Sprite,
        /// which stores it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public static class RectTransformUtility
    {
        // The inverse of Camera.WorldToScreenPoint onto the rect's plane; without a camera, screen is world.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
            {
                var c = cam.transform.position;
                world = new Vector3(screenPoint.x + c.x - Screen.width * 0.5f, screenPoint.y + c.y - Screen.height * 0.5f, rect.position.z);
            }
            localPoint = rect.InverseTransformPoint(world);
            // Always true here; Unity returns false when the ray from the screen point cannot meet
            // the rect's plane.
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute
    {
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
