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
using static Example.GameScene;

namespace Game.Tests
{
    public class SettingsTests
    {
        SettingsUIController _settings;
        TMP_Dropdown _language;
        Slider _sensitivity;
        GameObject _moreApps;
        TextMeshProUGUI _audio, _localized;
        RateUsUIController _rateUs;

        void Start()
        {
            GameScene.Build(s =>
            {
                Add<PlayerInputUIController>(s.Gui, "PlayerInput");
                _settings = Window<SettingsUIController>(s.Gui, "Settings");
                var root = _settings.Root.transform;
                Set(_settings, "_language", _language = Add<TMP_Dropdown>(root, "Language"));
                _language.onValueChanged.AddListener(i => _settings.OnDropdownValueChanged());
                Set(_settings, "_moreApps", _moreApps = Child(root, "MoreApps"));
                Set(_settings, "m_Sensitivity", _sensitivity = Add<Slider>(root, "Sensitivity"));
                _audio = Add<TextMeshProUGUI>(Add<Button>(root, "Privacy").transform, "Label");
                _localized = Add<TextMeshProUGUI>(s.Gui, "Title");
                _localized.gameObject.AddComponent<Localize>().SetTerm("LogNameKey");

                _rateUs = Window<RateUsUIController>(s.Gui, "RateUs");
                Set(_rateUs, "m_RateBtn", Add<Button>(_rateUs.Root.transform, "Rate"));
                Set(_rateUs, "m_CancelBtn", Add<Button>(_rateUs.Root.transform, "Cancel"));
            });
            AppModel.Init();
            EngineHost.LoadScene("Game");
            EngineHost.Run(0.5f);
        }

        [Fact]
        public void SettingsAreAppliedAndKept()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            Start();
            Assert.Equal(0.5f, _sensitivity.value);
            Assert.Equal(0, _language.value);

            PlayerInputUIController.I.OnSettings();
            Assert.True(_settings.Root.activeSelf);
            Assert.False(_moreApps.activeSelf);
            _sensitivity.value = 0.8f;
            Assert.Equal(0.5f, RpgData.ControlsSensitivity.Get());
            _settings.Close();
            Assert.Equal(0.8f, RpgData.ControlsSensitivity.Get());

            // Unmoved, the slider does not overwrite the stored value.
            AppModel.GameState.InGameConfig.IsShowMoreApps = true;
            PlayerInputUIController.I.OnSettings();
            Assert.True(_moreApps.activeSelf);
            RpgData.ControlsSensitivity.Set(0.3f);
            _settings.OnPrivacyAction();
            Assert.Equal(0, PlayerPrefs.GetInt("audio"));
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("音量:关", _audio.text);
            _settings.Close();
            Assert.Equal(0.3f, RpgData.ControlsSensitivity.Get());
            RpgData.ControlsSensitivity.Set(0.8f);

            Assert.Equal("Log", _localized.text);
            _language.value = 1;
            Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
            Assert.Equal("Бревно", _localized.text);

            _settings.OnFacebookAction();
            Assert.Equal("https://www.facebook.com/velnotia", Application.LastOpenedUrl);
            _settings.OnVkAction();
            Assert.Equal("https://vk.com/velnotia", Application.LastOpenedUrl);
            _settings.OnEmailAction();
            Assert.Equal("mailto:support@velnotia.example?subject=com.velnotia.survival", Application.LastOpenedUrl);
            _settings.OnRateUsAction();
            Assert.Equal("market://details?id=com.velnotia.survival", Application.LastOpenedUrl);
        }

        public void SecondRun()
        {
            Start();
            Assert.Equal(0.8f, _sensitivity.value);
            Assert.Equal(1, _language.value);
            Assert.Equal("Бревно", _localized.text);
            PlayerInputUIController.I.OnSettings();
            _settings.OnPrivacyAction();
            Assert.Equal(1, PlayerPrefs.GetInt("audio"));
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal("音量:开", _audio.text);
        }

        // Decline stores consent off and offers the privacy page, which cannot be fetched here;
        // Agree stores it on and confirms.
        [Fact]
        public void ConsentDialogs()
        {
            if (Sandbox.Rerun()) return;
            Start();
            var note = NotificationWindowUIController.I;
            _settings.OnConcentAction();
            Assert.Equal("Privacy", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_cancelButton").onClick.Invoke();
            Assert.False(RpgData.Consent.Get());
            Assert.Equal("Data collection off", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.False(note.Root.activeSelf);
            Assert.Null(Application.LastOpenedUrl);

            _settings.OnConcentAction();
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.True(RpgData.Consent.Get());
            Assert.Equal("Thank you", Play.Get<TextMeshProUGUI>(note, "_title").text);
            Play.Get<Button>(note, "_okButton").onClick.Invoke();
            Assert.False(note.Root.activeSelf);
        }

        // IsGameRated always reads true: level-ups never open the prompt and Rate does nothing;
        // Cancel closes an opened prompt.
        [Fact]
        public void RateUsNeverPromptsOnItsOwn()
        {
            if (Sandbox.Rerun()) return;
            Start();
            GameController.LocalPlayer.Level.Set(5);
            Assert.False(_rateUs.Root.activeSelf);
            _rateUs.Open();
            Play.Get<Button>(_rateUs, "m_RateBtn").onClick.Invoke();
            Assert.True(_rateUs.Root.activeSelf);
            Assert.Null(Application.LastOpenedUrl);
            Play.Get<Button>(_rateUs, "m_CancelBtn").onClick.Invoke();
            Assert.False(_rateUs.Root.activeSelf);
        }
    }
}
