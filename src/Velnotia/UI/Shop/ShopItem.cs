/*
 * An empty MonoBehaviour component that has no fields or behavior of its own.
 */
using UnityEngine;
using UltimateSurvival;

namespace Velnotia.UI.Shop {
    public class ShopItem : MonoBehaviour {}
}
