using Example;
using TMPro;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Storage;
using Velnotia.UI;
using Xunit;
using static Example.GameScene;

namespace Game.Tests
{
    public class TutorialTests
    {
        IntroTutorialWindow _intro;
        OkTutorialWindow _ok;
        ButtonTutorialWindow _event;
        MobileButton _button;
        GameObject _tree, _manager;

        // Intro block, a block with one hold-the-button event on a tree, and a last block.
        void Start()
        {
            GameScene.Build(s =>
            {
                _intro = Win<IntroTutorialWindow>(s, "Intro");
                _ok = Win<OkTutorialWindow>(s, "Ok");
                Add<Button>(_ok.transform, "OkButton");
                _event = Win<ButtonTutorialWindow>(s, "Event");
                _button = Add<MobileButton>(s.Gui, "Jump");
                _tree = Child(s.Root.transform, "Tree");
                var ev = new TutorialManager.TutorialEvent { m_EventKey = "HoldKey", m_EventDuration = 1f, m_Button = _button, m_EventWindow = _event };
                var none = new GameObject[0];
                _manager = Child(s.Root.transform, "Tutorial");
                Set(_manager.AddComponent<TutorialManager>(), "m_Blocks", new[]
                {
                    new TutorialManager.TutorialBlock { m_Key = "IntroKey", m_Window = _intro, m_Objects = none, m_Events = new TutorialManager.TutorialEvent[0] },
                    new TutorialManager.TutorialBlock { m_Key = "TreeKey", m_Window = _ok, m_Objects = new[] { _tree }, m_Events = new[] { ev } },
                    new TutorialManager.TutorialBlock { m_Key = "DoneKey", m_Window = _ok, m_Objects = none, m_Events = new TutorialManager.TutorialEvent[0] },
                });
            });
            EngineHost.Step();
        }

        static T Win<T>(GameScene s, string name) where T : MonoBehaviour
        {
            var w = Add<T>(s.Gui, name);
            Set(w, "m_Text", Add<TextMeshProUGUI>(w.transform, "Text"));
            return w;
        }

        static void Look(GameObject target)
        {
            GameController.LocalPlayer.RaycastData.Set(target == null ? null : new RaycastData(target));
        }

        static void Hold(MobileButton button, float seconds)
        {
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
            Assert.Equal("IntroKey", _intro.GetComponentInChildren<TextMeshProUGUI>().text);

            _intro.OnClick(true);
            Assert.False(_intro.gameObject.activeSelf);
            Assert.True(_ok.gameObject.activeSelf);
            Look(_tree);
            Assert.False(_event.gameObject.activeSelf); // sub-steps wait for the block's confirm

            _ok.GetComponentInChildren<Button>().onClick.Invoke();
            Assert.False(_ok.gameObject.activeSelf);
            Look(null);
            Look(_tree);
            Assert.True(_event.gameObject.activeSelf);
            Assert.Equal("HoldKey", _event.GetComponentInChildren<TextMeshProUGUI>().text);
            Look(null);
            Assert.False(_event.gameObject.activeSelf);
            Look(_tree);

            // The hold must be unbroken and longer than the duration.
            Hold(_button, 0.6f);
            Hold(_button, 0.6f);
            Assert.True(_event.gameObject.activeSelf);
            Hold(_button, 1.2f);
            Assert.False(_event.gameObject.activeSelf);
            Assert.True(_ok.gameObject.activeSelf);
            Assert.Equal("DoneKey", _ok.GetComponentInChildren<TextMeshProUGUI>().text);
            Assert.True(RpgData.ShowTutorial);

            _ok.GetComponentInChildren<Button>().onClick.Invoke();
            Assert.False(_ok.gameObject.activeSelf);
            Assert.False(RpgData.ShowTutorial);
        }

        public void SecondRun()
        {
            Start();
            Assert.True(_manager == null);
            Assert.False(_intro.gameObject.activeSelf);
        }

        [Fact]
        public void NoAtTheIntroEndsTheTutorial()
        {
            if (Sandbox.Rerun()) return;
            Start();
            _intro.OnClick(false);
            EngineHost.Step();
            Assert.True(_manager == null);
            Assert.False(RpgData.ShowTutorial);
        }
    }
}
