/*
 * Drives the tutorial on the started scene. Start pulls the manager's private blocks, their
 * windows, the tree and the hold button. The helpers stand in for player input: they press intro
 * buttons, set or clear the local player's raycast target, and hold a button over simulated time.
 * The stored-end test runs FirstRun and SecondRun over one data directory, so finishing in the
 * first run means the manager is gone in the second.
 */
using Example;
using TMPro;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Storage;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        TutorialManager _manager;
        IntroTutorialWindow _intro;
        OkTutorialWindow _ok;
        ButtonTutorialWindow _event;
        MobileButton _button;
        GameObject _tree;

        // The scene's blocks: the intro, a tree with one hold-the-button sub-step, the last block.
        void Start()
        {
            _manager = Program.Start().Tutorial;
            // m_Blocks is private and is read by its name through Play.Get, so every test here
            // depends on that field name.
            var blocks = Play.Get<TutorialManager.TutorialBlock[]>(_manager, "m_Blocks");
            _intro = (IntroTutorialWindow)blocks[0].m_Window;
            _ok = (OkTutorialWindow)blocks[1].m_Window;
            _tree = blocks[1].m_Objects[0];
            _event = (ButtonTutorialWindow)blocks[1].m_Events[0].m_EventWindow;
            _button = blocks[1].m_Events[0].m_Button;
        }

        void Tap(string button)
        {
            Play.Press(_intro.gameObject, button);
        }

        static void Look(GameObject target)
        {
            // Passing null clears the raycast data, which is how the tests look away from the
            // tree.
            GameController.LocalPlayer.RaycastData.Set(target == null ? null : new RaycastData(target));
        }

        static void Hold(MobileButton button, float seconds)
        {
            // While the button is down, time advances in 0.1 s steps; one more step runs after the
            // release, before the caller checks the windows.
            button.OnPointerDown(null);
            EngineHost.Run(seconds, 0.1f);
            button.OnPointerUp(null);
            EngineHost.Step();
        }

        [Fact]
        public void BlocksRunInOrderAndTheEndIsStored()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            Start();
            Assert.True(_intro.gameObject.activeSelf);
            Assert.Equal("Welcome, survivor! Shall we go through the basics?", _intro.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.False(_tree.activeSelf);

            Tap("Yes");
            Assert.False(_intro.gameObject.activeSelf);
            Assert.True(_ok.gameObject.activeSelf);
            Assert.True(_tree.activeSelf);
            Look(_tree);
            Assert.False(_event.gameObject.activeSelf); // sub-steps wait for the block's confirm

            _ok.GetComponentInChildren<Button>().onClick.Invoke();
            Assert.False(_ok.gameObject.activeSelf);
            // The sub-step shows only once the block is confirmed and the player looks at the tree
            // anew, so the test looks away and back. Looking away again hides it.
            Look(null);
            Look(_tree);
            Assert.True(_event.gameObject.activeSelf);
            Assert.Equal("Hold the gather button to chop the tree.", _event.GetComponentInChildren<TextMeshProUGUI>().text);
            Look(null);
            Assert.False(_event.gameObject.activeSelf);
            Look(_tree);

            // The hold must be unbroken and longer than the duration.
            Hold(_button, 0.6f);
            // Two separate 0.6 s holds add up to 1.2 s but do not finish the step, while one 1.2 s
            // hold does. The duration is therefore at least 0.6 s and under 1.2 s.
            Hold(_button, 0.6f);
            Assert.True(_event.gameObject.activeSelf);
            Hold(_button, 1.2f);
            Assert.False(_event.gameObject.activeSelf);
            Assert.True(_ok.gameObject.activeSelf);
            Assert.Equal("Well done! Now you are ready to survive.", _ok.GetComponentInChildren<TextMeshProUGUI>().text);
            // ShowTutorial clears only on the last block's confirm, not when that block's window
            // opens.
            Assert.True(RpgData.ShowTutorial);

            _ok.GetComponentInChildren<Button>().onClick.Invoke();
            Assert.False(_ok.gameObject.activeSelf);
            Assert.False(RpgData.ShowTutorial);
        }

        // Done, the manager removes itself at start, and its windows with it.
        public void SecondRun()
        {
            Start();
            Assert.True(_manager == null);
            Assert.True(_intro == null);
            Assert.False(_intro.gameObject.activeSelf);
        }

        [Fact]
        public void NoAtTheIntroEndsTheTutorial()
        {
            if (Sandbox.Rerun()) return;
            Start();
            // Declining at the intro ends the tutorial the same way finishing does: after one step
            // the manager is destroyed and ShowTutorial is stored as false.
            Tap("No");
            EngineHost.Step();
            Assert.True(_manager == null);
            Assert.False(RpgData.ShowTutorial);
        }
    }
}
