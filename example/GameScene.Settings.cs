using UnityEngine;

namespace Example
{
    // The first scene's settings, rate us, the tutorial and the cross promo.
    public partial class GameScene
    {
        void AddSettings()
        {
        }
    }
}
