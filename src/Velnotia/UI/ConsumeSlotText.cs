/*
 * Hides its own game object whenever Close is called.
 */
using UnityEngine;

namespace Velnotia.UI {
    public class ConsumeSlotText : MonoBehaviour {

        public void Close() {
            gameObject.SetActive(false);
        }
    }
}
