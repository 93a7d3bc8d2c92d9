/*
 * Checks the settings window: the sensitivity slider, the sound toggle, the language dropdown, the
 * link buttons, the consent dialogs and the rate prompt. SettingsAreAppliedAndKept runs FirstRun
 * and SecondRun through Sandbox.Run on one data directory, so the second start sees what the first
 * stored. The other tests return at once when Sandbox.Rerun() is true. Buttons are found by name
 * under the settings root and pressed by invoking their onClick.
 */
using Example;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        static SettingsUIController Settings => SettingsUIController.I;
        /// <summary>
        /// Read by name through Play.Get on every access, so each use sees the current controller's
        /// field.
        /// </summary>
        static Slider Sensitivity => Play.Get<Slider>(Settings, "m_Sensitivity");
        static TMP_Dropdown Language => Play.Get<TMP_Dropdown>(Settings, "_language");

        static Button Button(string name) => Play.ButtonIn(Settings.Root, name);

        /// <summary>
        /// Includes inactive children, so a label under a hidden object is still found.
        /// </summary>
        static string Label(string button) => Button(button).GetComponentInChildren<TextMeshProUGUI>(true).text;

        static void Tap(string button) => Button(button).onClick.Invoke();

        [Fact]
        public void SettingsAreAppliedAndKept()
        {
            // Both runs get the same directory, so SecondRun's checks hold only if FirstRun's
            // changes were stored there.
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            Program.Start();
            // On a fresh start the sensitivity is 0.5 and the first language is selected.
            Assert.Equal(0.5f, Sensitivity.value);
            Assert.Equal(0, Language.value);

            Settings.Open();
            Assert.True(Settings.Root.activeSelf);
            Assert.False(Play.Get<GameObject>(Settings, "_moreApps").activeSelf);
            // Moving the slider changes nothing that is stored until Close is tapped.
            Sensitivity.value = 0.8f;
            Assert.Equal(0.5f, RpgData.ControlsSensitivity.Get());
            Tap("Close");
            Assert.Equal(0.8f, RpgData.ControlsSensitivity.Get());

            // Unmoved, the slider does not overwrite the stored value.
            AppModel.GameState.InGameConfig.IsShowMoreApps = true;
            Settings.Open();
            Assert.True(Play.Get<GameObject>(Settings, "_moreApps").activeSelf);
            RpgData.ControlsSensitivity.Set(0.3f);
            // A tap on this button stores audio 0 in PlayerPrefs, mutes the listener and changes
            // its label.
            Tap("Privacy");
            Assert.Equal(0, PlayerPrefs.GetInt("audio"));
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("音量:关", Label("Privacy"));
            Tap("Close");
            // The 0.3 set while the window was open survives Close. Afterwards 0.8 is stored again
            // for SecondRun.
            Assert.Equal(0.3f, RpgData.ControlsSensitivity.Get());
            RpgData.ControlsSensitivity.Set(0.8f);

            Settings.Open();
            Assert.Equal("OK", Label("Close"));
            // Dropdown index 1 selects Russian, and the Close label is retranslated at once.
            Language.value = 1;
            Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
            Assert.Equal("ОК", Label("Close"));

            // Each link button opens a fixed address, which is read back from
            // Application.LastOpenedUrl.
            Tap("Facebook");
            Assert.Equal("https://www.facebook.com/velnotia", Application.LastOpenedUrl);
            Tap("Vk");
            Assert.Equal("https://vk.com/velnotia", Application.LastOpenedUrl);
            Tap("Email");
            Assert.Equal("mailto:support@velnotia.example?subject=com.velnotia.survival", Application.LastOpenedUrl);
            Tap("RateUs");
            Assert.Equal("market://details?id=com.velnotia.survival", Application.LastOpenedUrl);
        }

        // Sound off is applied at start, not only when tapped.
        public void SecondRun()
        {
            Program.Start();
            Assert.Equal(0f, AudioListener.volume);
            // Sensitivity 0.8 and language index 1 come back from FirstRun.
            Assert.Equal(0.8f, Sensitivity.value);
            Assert.Equal(1, Language.value);
            Settings.Open();
            Assert.Equal("ОК", Label("Close"));
            // A second tap turns sound back on: audio 1, volume 1 and the other label.
            Tap("Privacy");
            Assert.Equal(1, PlayerPrefs.GetInt("audio"));
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal("音量:开", Label("Privacy"));
        }

        // Decline stores consent off and offers the privacy page, which cannot be fetched here;
        // Agree stores it on and confirms.
        [Fact]
        public void ConsentDialogs()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var note = NotificationWindowUIController.I;
            // The Consent button opens the notification window with the Privacy title.
            Tap("Consent");
            Assert.Equal("Privacy", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_cancelButton").onClick.Invoke();
            Assert.False(RpgData.Consent.Get());
            Assert.Equal("Data collection off", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.False(note.Root.activeSelf);
            // No page was opened, so no URL was recorded.
            Assert.Null(Application.LastOpenedUrl);

            // The same dialog opens again, and this time OK agrees.
            Tap("Consent");
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.True(RpgData.Consent.Get());
            Assert.Equal("Thank you", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.False(note.Root.activeSelf);
        }

        // Unrated, a level step opens the prompt once a session; Rate opens the store page, closes
        // it and stores the game as rated; Cancel closes an opened prompt.
        [Fact]
        public void RateUsPromptsAtALevelStepUntilRated()
        {
            if (Sandbox.Rerun()) return;
            var rateUs = Program.Start().RateUs;
            // Level 4 does not open the prompt and level 5 does.
            GameController.LocalPlayer.Level.Set(4);
            Assert.False(rateUs.Root.activeSelf);
            GameController.LocalPlayer.Level.Set(5);
            Assert.True(rateUs.Root.activeSelf);
            Play.Get<Button>(rateUs, "m_RateBtn").onClick.Invoke();
            Assert.False(rateUs.Root.activeSelf);
            Assert.Equal("market://details?id=com.velnotia.survival", Application.LastOpenedUrl);
            Assert.True(RpgData.IsGameRated);
            // Opened by hand after rating, the prompt still closes on Cancel.
            rateUs.Open();
            Play.Get<Button>(rateUs, "m_CancelBtn").onClick.Invoke();
            Assert.False(rateUs.Root.activeSelf);
        }
    }
}
