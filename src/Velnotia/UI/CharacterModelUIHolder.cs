using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Place of the character model on the character screen.
    /// </summary>
    public class CharacterModelUIHolder : MonoBehaviour
    {
        public void Init(GameObject model)
        {
            model.transform.SetParent(transform);
        }
    }
}
