/*
 * Runs the example host's Main with console output captured and checks the printed inventory on a
 * first and a second launch. FirstLaunchGivesTheStartItemsOnce runs FirstRun and then SecondRun
 * through Sandbox.Run on one data directory, so the second launch sees what the first saved.
 */
using System;
using System.IO;
using Velnotia.Storage;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        // One start of the example host, with what it prints; the engine prints a thrown exception.
        static string RunExample()
        {
            // Restored in finally, so a Main that throws does not leave later output captured.
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Example.Program.Main(new string[0]);
            }
            finally
            {
                Console.SetOut(old);
            }
            // Carriage returns are dropped so that the expected text, with \n line ends, matches
            // on every platform.
            var text = output.ToString().Replace("\r", "");
            Assert.DoesNotContain("Exception", text);
            return text;
        }

        /// <summary>
        /// The exact block with its counts; a second grant of the items would change these counts
        /// and the match would fail.
        /// </summary>
        const string StartItems = "Inventory:\n  StoneHatchet x1\n  RawMeat x5\n  WaterBottle x3\nMain tool: Cleaver\n";

        [Fact]
        public void FirstLaunchGivesTheStartItemsOnce()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            // The flag is true before the first launch and false after it.
            Assert.True(RpgData.IsFirstTime);
            Assert.Contains(StartItems, RunExample());
            Assert.False(RpgData.IsFirstTime);
            Assert.Equal("Cleaver", GameControllerPlayer().EquippedItem.Get().Name);
        }

        // The inventory saved on quit comes back, and the start items are not given again.
        public void SecondRun()
        {
            Assert.Contains(StartItems, RunExample());
            Assert.Equal("Cleaver", GameControllerPlayer().EquippedItem.Get().Name);
        }

        static UltimateSurvival.PlayerEventHandler GameControllerPlayer()
        {
            return UltimateSurvival.GameController.LocalPlayer;
        }
    }
}
