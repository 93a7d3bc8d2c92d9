using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Example;
using I2.Loc;
using Menu;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.StandardAssets;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Config;
using Velnotia.Core;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class Cloud : MonoBehaviour
    {
        public static readonly List<Cloud> All = new List<Cloud>();
        void Awake() { All.Add(this); }
        void OnDestroy() { All.Remove(this); }
    }

    public class MenuTests
    {
        static T Add<T>(Transform parent, string name) where T : Component => GameScene.Add<T>(parent, name);
        static Sprite NewSprite(int w, int h) => Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0f, 0f));
        static void Start()
        {
            AppModel.Init();
            EngineHost.LoadScene("Game");
            EngineHost.Step();
        }

        [Fact]
        public void TipsShowALocalizedItem()
        {
            if (Sandbox.Rerun()) return;
            Transform loading = null;
            RectTransform hint = null, bg = null;
            TextMeshProUGUI name = null, desc = null;
            Image icon = null;
            GameScene.Build(s =>
            {
                loading = GameScene.Child(s.Gui, "Loading").transform;
                var panel = GameScene.Child(loading, "Panel").transform;
                panel.localScale = new Vector3(2f, 2f, 1f);
                hint = Add<RectTransform>(panel, "Tips");
                hint.gameObject.AddComponent<Image>();
                bg = Add<RectTransform>(panel, "Img");
                bg.gameObject.AddComponent<Image>().sprite = NewSprite(1024, 512);
                var tips = Add<TipsController>(panel, "Tip");
                GameScene.Set(tips, "_image", icon = Add<Image>(tips.transform, "Icon"));
                GameScene.Set(tips, "_name", name = Add<TextMeshProUGUI>(tips.transform, "Name"));
                GameScene.Set(tips, "_description", desc = Add<TextMeshProUGUI>(tips.transform, "Desc"));
            });
            Start();
            Assert.Same(loading, hint.parent);
            Assert.Equal(new Vector2(1f, 0f), hint.anchorMin);
            Assert.Equal(new Vector2(960f, 480f), bg.sizeDelta);
            var db = MonoSingleton<GameController>.Instance.ItemDatabase;
            var item = Enumerable.Range(0, 30).Select(id => { db.FindItemById(id, out var d); return d; }).Single(d => d.Icon == icon.sprite);
            Assert.Equal(LocalizationManager.GetTranslation(item.Name + "NameKey"), name.text);
            Assert.Equal(LocalizationManager.GetTranslation(item.Name + "DescKey"), desc.text);
        }

        [Fact]
        public void TimeViewFollowsTheClock()
        {
            if (Sandbox.Rerun()) return;
            TextMeshProUGUI hour = null;
            Image image = null;
            Sprite sun = NewSprite(1, 1), moon = NewSprite(1, 1);
            GameScene.Build(s =>
            {
                Add<TimeOfDay>(s.Root.transform, "Sky");
                var view = Add<TimeViewUIController>(s.Gui, "Time");
                GameScene.Set(view, "_time", hour = Add<TextMeshProUGUI>(view.transform, "Hour"));
                GameScene.Set(view, "_image", image = Add<Image>(view.transform, "Icon"));
                GameScene.Set(view, "_sun", sun);
                GameScene.Set(view, "_moon", moon);
            });
            Start();
            Assert.Equal("0", hour.text);
            Assert.Same(moon, image.sprite);
            GameController.NormalizedTime.Set(0.25f);
            Assert.Equal("6", hour.text);
            Assert.Same(sun, image.sprite);
            GameController.NormalizedTime.Set(0.75f);
            Assert.Equal("18", hour.text);
            Assert.Same(moon, image.sprite);
        }

        [Fact]
        public void MenuSceneRuns()
        {
            if (Sandbox.Rerun()) return;
            var root = new GameObject("Menu");
            root.SetActive(false);
            Add<GameController>(root.transform, "GameController").CameraConfigDataHolder =
                Resources.Load<CameraConfigDataHolder>("Scriptables/CameraConfig");
            var cam = Add<Camera>(root.transform, "Camera");
            cam.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
            cam.gameObject.AddComponent<MoveCamera>().speed = 10f;
            cam.gameObject.AddComponent<CameraConfigBehaviour>();
            var model = Add<UIElementRorator>(root.transform, "Model");
            GameScene.Set(model, "m_rotationSpeed", 50f);
            var box = GameScene.Child(root.transform, "Box").transform;
            box.localScale = new Vector3(20f, 4f, 10f);
            var prefabs = GameScene.Child(root.transform, "Prefabs");
            prefabs.SetActive(false);
            var spawner = Add<CloudSpawner>(root.transform, "Clouds");
            GameScene.Set(spawner, "_cloudPrefabs", new[] { Add<Cloud>(prefabs.transform, "Cloud").gameObject });
            foreach (var f in new (string, object)[] { ("_spawnBox", box), ("_initialCount", 3), ("_minTime", 2f), ("_maxTime", 2f) })
                GameScene.Set(spawner, f.Item1, f.Item2);
            root.SetActive(true);

            float minX = 0f, maxX = 0f, fov = 60f;
            var clouds = new int[66];
            for (var frame = 1; frame <= 65; frame++)
            {
                EngineHost.Step();
                var x = cam.transform.position.x;
                minX = System.Math.Min(minX, x);
                maxX = System.Math.Max(maxX, x);
                Assert.True(x <= 16f ? cam.fieldOfView < fov : x < 17f || cam.fieldOfView > fov);
                fov = cam.fieldOfView;
                clouds[frame] = Cloud.All.Count;
                if (frame == 29)
                    Assert.All(Cloud.All, c => Assert.True(c.transform.localPosition.z > 100f && c.transform.localScale.x >= 1f));
            }
            Assert.True(minX <= -54f && minX > -65f && maxX >= 54f && maxX < 65f);
            Assert.Equal(new[] { 3, 3, 4, 2 }, new[] { clouds[1], clouds[29], clouds[32], clouds[65] });
            Assert.Equal(new[] { 0f, 60f, 120f }, cam.layerCullDistances.Take(10).Where((d, i) => i == 0 || i >= 8));
            GameController.InputManager.SetAxis("Mouse X", 0.2f);
            model.gameObject.SendMessage("OnMouseDrag");
            Assert.Equal(350f, model.transform.rotation.eulerAngles.y, 1);
        }

        [Fact]
        public void HudBitsRun()
        {
            if (Sandbox.Rerun()) return;
            DOF dof = null; ColorCorrection colors = null; ToggleButtonUIBehavior toggle = null; GameObject mark = null;
            ProgressBar bar = null; Image fill = null; StatsViewItem stat = null; TextMeshProUGUI label = null;
            GameScene.Build(s =>
            {
                var pause = Add<PlayerPauseHandler>(s.Player.transform, "Camera");
                GameScene.Set(pause, "m_DOF", dof = pause.gameObject.AddComponent<DOF>());
                GameScene.Set(pause, "m_ColorCorrectionCurves", colors = pause.gameObject.AddComponent<ColorCorrection>());
                dof.enabled = colors.enabled = false;
                toggle = Add<ToggleButtonUIBehavior>(s.Gui, "Toggle");
                GameScene.Set(toggle, "_decorations", new[] { mark = GameScene.Child(toggle.transform, "Mark") });
                mark.SetActive(false);
                bar = Add<ProgressBar>(s.Gui, "Bar");
                GameScene.Set(bar, "_progress", fill = Add<Image>(bar.transform, "Fill"));
                stat = Add<StatsViewItem>(s.Gui, "Stat");
                GameScene.Set(stat, "_label", label = Add<TextMeshProUGUI>(stat.transform, "Label"));
                Add<RunInBg>(s.Root.transform, "Bg");
            });
            Start();
            Assert.True(Application.runInBackground);
            InventoryUIController.I.Open();
            Assert.True(dof.enabled && colors.enabled);
            InventoryUIController.I.Close();
            Assert.False(dof.enabled || colors.enabled);
            var press = new UnityEngine.EventSystems.PointerEventData(null);
            toggle.OnPointerDown(press);
            toggle.OnPointerUp(press);
            Assert.Equal(new Vector3(0.9f, 0.9f, 1f), toggle.transform.localScale);
            Assert.True(mark.activeSelf);
            toggle.OnPointerDown(press);
            Assert.Equal(Vector3.one, toggle.transform.localScale);
            Assert.False(mark.activeSelf);
            var filled = 0;
            bar.Init(0.5f, 1f, () => filled++);
            Assert.Equal(0.5f, fill.fillAmount);
            bar.StartFill();
            EngineHost.Run(0.5f);
            Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
            EngineHost.Run(1f);
            Assert.Equal(1, filled);
            bar.StartFill();
            EngineHost.Run(0.5f);
            bar.StopFill();
            EngineHost.Run(1f);
            Assert.Equal(1, filled);
            // Changes under 1 in size (a sign change alone too) are not shown; values are floored.
            var shown = new List<string>();
            foreach (var v in new[] { 0.5f, 2.9f, -2.5f, -4f })
                shown.Add(stat.UpdateValueCheckDelta(v) ? label.text : null);
            Assert.Equal(new[] { null, "2", null, "-4" }, shown);
            Assert.True(stat.UpdateValue("{0} hp", 7.9f));
            Assert.Equal("7 hp", label.text);
            Assert.False(stat.UpdateValue("{0}{1}", 1f));
            Assert.Equal("7 hp", label.text);
            Assert.Equal(3, stat.Animator.Triggers.Count);
        }
    }
}
