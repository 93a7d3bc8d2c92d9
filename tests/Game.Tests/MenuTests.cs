/*
 * Drives the started game and the menu scene through the engine host and checks what the UI shows:
 * the loading tip, the clock view, the menu camera and clouds, and HUD widgets. Each test returns
 * at once when Sandbox.Rerun() is true, so its body runs only where that call is false. Private
 * fields are read by name through Play.Get. Time moves only through EngineHost.Step and Run, so
 * each check follows the step that should have changed it.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using I2.Loc;
using Menu;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.StandardAssets;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Returns the first loaded object of type T, or null when none is loaded.
        /// </summary>
        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        [Fact]
        public void TipsShowALocalizedItem()
        {
            if (Sandbox.Rerun()) return;
            var scene = Program.Start();
            var tips = Find<TipsController>();
            var loading = tips.transform.parent.parent;
            // Single fails the test unless exactly one RectTransform, counting inactive ones, is
            // named "Tips".
            var hint = scene.Gui.GetComponentsInChildren<RectTransform>(true).Single(x => x.name == "Tips");
            var bg = (RectTransform)tips.bg.transform;
            TextMeshProUGUI name = Play.Get<TextMeshProUGUI>(tips, "_name"), desc = Play.Get<TextMeshProUGUI>(tips, "_description");
            var icon = Play.Get<Image>(tips, "_image");
            Assert.Same(loading, hint.parent);
            Assert.Equal(new Vector2(1f, 0f), hint.anchorMin);
            Assert.Equal(new Vector2(960f, 480f), bg.sizeDelta);
            var db = MonoSingleton<GameController>.Instance.ItemDatabase;
            // Looks up item ids 0 to 29 and requires exactly one item whose icon is the sprite on
            // screen. That item's Name plus "NameKey" or "DescKey" gives the expected
            // translations.
            var item = Enumerable.Range(0, 30).Select(id => { db.FindItemById(id, out var d); return d; }).Single(d => d.Icon == icon.sprite);
            Assert.Equal(LocalizationManager.GetTranslation(item.Name + "NameKey"), name.text);
            Assert.Equal(LocalizationManager.GetTranslation(item.Name + "DescKey"), desc.text);
        }

        [Fact]
        public void TimeViewFollowsTheClock()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var view = Find<TimeViewUIController>();
            var hour = Play.Get<TextMeshProUGUI>(view, "_time");
            var image = Play.Get<Image>(view, "_image");
            Sprite sun = Play.Get<Sprite>(view, "_sun"), moon = Play.Get<Sprite>(view, "_moon");
            // At start the normalized time is 0, shown as hour 0 with the moon. The hour is the
            // normalized time times 24, so 0.25 gives 6 and 0.75 gives 18.
            Assert.Equal("0", hour.text);
            Assert.Same(moon, image.sprite);
            GameController.NormalizedTime.Set(0.25f);
            Assert.Equal("6", hour.text);
            Assert.Same(sun, image.sprite);
            GameController.NormalizedTime.Set(0.75f);
            Assert.Equal("18", hour.text);
            Assert.Same(moon, image.sprite);
        }

        // The asset's day cycle moves the clock: a quarter of a day on, it is 6 and day; a day on, midnight again.
        [Fact]
        public void TheClockRunsWithTheDayCycle()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var hour = Play.Get<TextMeshProUGUI>(Find<TimeViewUIController>(), "_time");
            // Since 150 s is a quarter day, a day lasts 600 s, and 150 + 450 = 600 brings the hour
            // back to 0 with the moon.
            EngineHost.Step(150f);
            Assert.Equal("6", hour.text);
            Assert.Equal(DayState.SUN, TimeOfDay.Instance.State.Get());
            EngineHost.Step(450f);
            Assert.Equal("0", hour.text);
            Assert.Equal(DayState.MOON, TimeOfDay.Instance.State.Get());
        }

        [Fact]
        public void MenuSceneRuns()
        {
            if (Sandbox.Rerun()) return;
            var scene = MenuScene.Build();
            var cam = scene.Camera;
            // minX and maxX start at 0, so the sweep must reach both sides of it. fov starts at 60
            // so the first frame has a value to compare against.
            float minX = 0f, maxX = 0f, fov = 60f;
            // Sized 66 so that frame numbers 1 to 65 index it directly.
            var clouds = new int[66];
            for (var frame = 1; frame <= 65; frame++)
            {
                EngineHost.Step();
                var x = cam.transform.position.x;
                minX = System.Math.Min(minX, x);
                maxX = System.Math.Max(maxX, x);
                // Up to x = 16 the field of view must shrink every frame, and from x = 17 on it
                // must grow. Between 16 and 17 either is allowed.
                Assert.True(x <= 16f ? cam.fieldOfView < fov : x < 17f || cam.fieldOfView > fov);
                fov = cam.fieldOfView;
                clouds[frame] = Cloud.All.Count;
                // At frame 29 every cloud must sit beyond z = 100 locally and have an x scale of
                // at least 1.
                if (frame == 29)
                    Assert.All(Cloud.All, c => Assert.True(c.transform.localPosition.z > 100f && c.transform.localScale.x >= 1f));
            }
            // The camera must swing past 54 on both sides but stay inside 65.
            Assert.True(minX <= -54f && minX > -65f && maxX >= 54f && maxX < 65f);
            // The cloud counts at frames 1, 29, 32 and 65 are 3, 3, 4 and then 2, so clouds are
            // both added and removed over the run.
            Assert.Equal(new[] { 3, 3, 4, 2 }, new[] { clouds[1], clouds[29], clouds[32], clouds[65] });
            // Keeps layers 0, 8 and 9 of the first ten cull distances: layer 0 has 0, and layers 8
            // and 9 have 60 and 120.
            Assert.Equal(new[] { 0f, 60f, 120f }, cam.layerCullDistances.Take(10).Where((d, i) => i == 0 || i >= 8));
            // A drag with Mouse X at 0.2 must turn the model to a yaw of 350 degrees, checked to
            // one decimal place.
            GameController.InputManager.SetAxis("Mouse X", 0.2f);
            scene.Model.gameObject.SendMessage("OnMouseDrag");
            Assert.Equal(350f, scene.Model.transform.rotation.eulerAngles.y, 1);
        }

        [Fact]
        public void HudBitsRun()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var pause = Find<PlayerPauseHandler>();
            DOF dof = pause.GetComponent<DOF>();
            ColorCorrection colors = pause.GetComponent<ColorCorrection>();
            var toggle = Find<ToggleButtonUIBehavior>();
            var mark = Play.Get<GameObject[]>(toggle, "_decorations")[0];
            var stat = Find<StatsViewItem>();
            var label = Play.Get<TextMeshProUGUI>(stat, "_label");
            var bar = Play.Get<ProgressBar>(Play.Get<CraftingDetailsUIController>(CraftingUIController.I, "_details"), "_progressBar");
            var fill = Play.Get<Image>(bar, "_progress");
            Assert.True(Application.runInBackground);
            // Opening the inventory turns on both screen effects on the pause handler's object,
            // and closing it turns both off.
            InventoryUIController.I.Open();
            Assert.True(dof.enabled && colors.enabled);
            InventoryUIController.I.Close();
            Assert.False(dof.enabled || colors.enabled);
            var press = new UnityEngine.EventSystems.PointerEventData(null);
            // A press and release leaves the toggle scaled to 0.9 with its first decoration shown.
            // The next press down alone restores scale 1 and hides the decoration.
            toggle.OnPointerDown(press);
            toggle.OnPointerUp(press);
            Assert.Equal(new Vector3(0.9f, 0.9f, 1f), toggle.transform.localScale);
            Assert.True(mark.activeSelf);
            toggle.OnPointerDown(press);
            Assert.Equal(Vector3.one, toggle.transform.localScale);
            Assert.False(mark.activeSelf);
            var filled = 0;
            // The callback counts completions, and the fill starts at the given 0.5.
            bar.Init(0.5f, 1f, () => filled++);
            Assert.Equal(0.5f, fill.fillAmount);
            bar.StartFill();
            // Half a second into the fill the amount is still near 0.5, and one more second
            // completes it exactly once.
            EngineHost.Run(0.5f);
            Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
            EngineHost.Run(1f);
            Assert.Equal(1, filled);
            // A fill that is stopped halfway must not call the callback, so the count stays at 1
            // even after enough time to finish.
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
            // 7.9 is floored into the format, giving "7 hp".
            Assert.True(stat.UpdateValue("{0} hp", 7.9f));
            Assert.Equal("7 hp", label.text);
            // This format asks for a second argument that is not supplied. The call returns false
            // and the label keeps "7 hp".
            Assert.False(stat.UpdateValue("{0}{1}", 1f));
            Assert.Equal("7 hp", label.text);
            // There is one trigger per shown change: "2", "-4" and "7 hp".
            Assert.Equal(3, stat.Animator.Triggers.Count);
        }
    }
}
