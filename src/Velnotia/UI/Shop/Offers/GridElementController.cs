/*
 * Sets one grid cell's sprite and count text; a null sprite also tints the image black at alpha 55
 * of 255.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop.Offers
{
    public class GridElementController : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private TMPro.TextMeshProUGUI _counter;

        public void Init(Sprite sprite, string count)
        {
            if (sprite == null)
            {
                _image.color = new Color32(0, 0, 0, 55);
            }
            _image.sprite = sprite;
            _counter.text = count;
        }
    }
}
