using UnityEngine;

namespace Example
{
    // The first scene's GameController's BuildableDatabase and the station windows.
    public partial class GameScene
    {
        void AddBuildings()
        {
        }
    }
}
