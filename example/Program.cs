using System;
using System.Linq;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI;

namespace Example
{
    // Starts the game's first scene on the engine stand-in, prints what the game then shows and quits;
    // with the argument "menu", the menu scene instead.
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "menu")
            {
                MenuScene.Run();
                return;
            }
            Start();

            Console.WriteLine("Data folder: " + Application.persistentDataPath);
            Console.WriteLine("Coins: " + RpgData.Coins.Get());
            Console.WriteLine("Inventory:");
            foreach (var holder in InventoryUIController.I.PocketContainer.ItemHolders.Where(x => x.HasItem))
                Console.WriteLine("  " + holder.CurrentItem.Name + " x" + holder.CurrentItem.CurrentInStack);
            var mainTool = CharacterUIController.I.MainTool.ItemHolders[0];
            Console.WriteLine("Main tool: " + (mainTool.HasItem ? mainTool.CurrentItem.Name : "none"));
            Console.WriteLine("Inbox:");
            foreach (var item in ShopController.I.InboxItems)
                Console.WriteLine("  #" + item.Id + " " + item.ItemName + " x" + item.ItemCount);
            EngineHost.Quit();
        }

        // Builds the first scene, starts the game's model, loads the scene and runs a second of frames.
        public static GameScene Start()
        {
            var scene = GameScene.Build();
            AppModel.Init();
            EngineHost.LoadScene("Game");
            EngineHost.Run(1f);
            return scene;
        }
    }
}
