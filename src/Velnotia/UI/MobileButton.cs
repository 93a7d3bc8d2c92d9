using UnityEngine;
using UnityEngine.EventSystems;

namespace Velnotia.UI
{
    /// <summary>
    /// On-screen button that reports whether it is held down.
    /// </summary>
    public class MobileButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool IsPressed { get; private set; }

        public void OnPointerDown(PointerEventData eventData)
        {
            IsPressed = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            IsPressed = false;
        }
    }
}
