// Stand-in for Unity's UnityEngine.EventSystems: pointer data, handler interfaces, UIBehaviour (engine stub; see README).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    // No input is routed here; the host or a test builds the pointer data it hands to handlers.
    public sealed class EventSystem : UIBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        // Read-only in Unity (taken from the press raycast); settable here, as nothing casts rays.
        // A press carries the scene's camera, as the raycast over the canvas gives it.
        public Camera pressEventCamera { get; set; } = Object.FindObjectOfType<Camera>();
    }
}
