using UnityEngine;

namespace Example
{
    // The first scene's the shop window, inbox, pack opener, shop button and daily reward.
    public partial class GameScene
    {
        void AddShop()
        {
        }
    }
}
