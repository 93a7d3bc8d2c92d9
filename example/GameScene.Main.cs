using UnityEngine;

namespace Example
{
    // The first scene's the main screen, WindowsUIConroller and its windows, the HUD and the world.
    public partial class GameScene
    {
        void AddMainScreen()
        {
        }
    }
}
