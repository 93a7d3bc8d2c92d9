using UnityEngine;

namespace Example
{
    // The first scene's the crafting window and its details panel.
    public partial class GameScene
    {
        void AddCrafting()
        {
        }
    }
}
