/*
 * Runs the settings window. It loads and saves the control sensitivity, switches the language
 * through I2 Localization, runs the data-consent dialogs, opens social and rating links, and
 * toggles the audio volume stored in PlayerPrefs. Awake looks up child objects by name: it hides
 * the language dropdown and adopts the Privacy button as the audio toggle. Sensitivity edits are
 * only flagged while the window is open and are written to storage in Close.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Core.Utils;
using Velnotia.Localization;
using Velnotia.Storage;
using UnityLogger;
using Object = System.Object;
using Velnotia.UI.Notification;
using TMPro;
using Velnotia.Core.Ads;
using System;

namespace Velnotia.UI
{
    public class SettingsUIController : AbstractUIController
    {
        private static ILog Log = LogManager.GetLogger("SettingsUIController");

        static SettingsUIController()
        {
            Log.Level = UnityLogger.LogLevel.INFO;
        }

        // Singletone
        public static SettingsUIController I;

        [SerializeField] TMP_Dropdown _language;
        [SerializeField] private GameObject _moreApps;
        [SerializeField] private Slider m_Sensitivity;

        private bool m_IsSensitivityValueChanged;

        /// <summary>
        /// A second instance destroys only this component and skips all setup below.
        /// </summary>
        void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;

            // The slider starts from the stored value. Edits only raise a flag and are saved in
            // Close.
            m_Sensitivity.value = RpgData.ControlsSensitivity.Get();
            m_Sensitivity.onValueChanged.AddListener(OnSensitivityChanged);


            // Type is compared exactly, so only a plain TMP_Dropdown named Language anywhere under
            // Root, inactive ones included, is hidden.
            var elements = Root.GetComponentsInChildren<MonoBehaviour>(true);
            for (int i = 0; i < elements.Length; i++)
            {
                Debug.Log("#########: " + elements[i].GetType().Name + ", "+ elements[i].name);
                if (elements[i].GetType() == typeof(TMP_Dropdown) && elements[i].name == "Language")
                {
                    elements[i].gameObject.SetActive(false);
                }
            }

            // The first button named Privacy becomes audioButton and carries the audio toggle
            // label. If none is found, the field keeps any value set in the Inspector.
            var buttons = Root.GetComponentsInChildren<Button>(true);
            foreach (var btn in buttons)
            {
                Debug.Log("###NAME:" + btn.name);
                if (btn.name == "Privacy")
                {
                    audioButton = btn;
                    break;
                }
            }

            UpdateAudioButton();
            // A missing audio key defaults to 1, so sound starts on, and any positive value counts
            // as on.
            AudioListener.volume = PlayerPrefs.GetInt("audio", 1) > 0 ? 1.0f : 0.0f;
        }

        public Button audioButton;

        void OnSensitivityChanged(float newVal)
        {
            m_IsSensitivityValueChanged = true;
        }

        private void Start()
        {
            InitDropdownView(LocalizationManager.CurrentLanguage);
        }

        public override void Open()
        {
            base.Open();
            // Reset on each open so that only edits made during this visit are saved.
            m_IsSensitivityValueChanged = false;
            _moreApps.SetActive(AppModel.GameState.InGameConfig.IsShowMoreApps);
            AppModel.AdController.ShowInterstitial(AdTags.SettingsOpen);
        }

        public override void Close()
        {
            base.Close();
            // The sensitivity is written once when the window closes, and only if the slider moved
            // while it was open.
            if(m_IsSensitivityValueChanged)
            {
                RpgData.ControlsSensitivity.Set(m_Sensitivity.value);
            }
        }

        public void OnConcentAction()
        {
            // Agreeing stores consent as true, closes the dialog and shows a confirmation.
            // Declining stores false and opens a second dialog offering a redirect to the privacy
            // page.
            LocalizerUtils.TitleDesc titleAndDesc = LocalizerUtils.GetTitleAndDesc("Consent");
            NotificationWindowUIController.I.OpenOkCancel(titleAndDesc.Title, titleAndDesc.Desc, () =>
            {
                RpgData.Consent.Set(true);
                NotificationWindowUIController.I.CloseCurrentWindow();
                LocalizerUtils.TitleDesc consentYes = LocalizerUtils.GetTitleAndDesc("ConsentYes");
                NotificationWindowUIController.I.OpenOk(consentYes.Title, consentYes.Desc, NotificationWindowUIController.I.CloseCurrentWindow, null);
            }, () =>
            {
                RpgData.Consent.Set(false);
                LocalizerUtils.TitleDesc consentNo = LocalizerUtils.GetTitleAndDesc("ConsentNo");
                NotificationWindowUIController.I.OpenOkCancel(consentNo.Title, consentNo.Desc, () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    // The privacy URL comes from Unity Analytics' DataPrivacy. It arrives in a
                    // callback and is opened in the browser, while a failure is only logged.
                    DataPrivacy.FetchPrivacyUrl(delegate (string url)
                    {
                        Log.InfoF("Fetched Privacy true: {0}", url);
                        Application.OpenURL(url);
                    }, delegate (string error)
                    {
                        Log.InfoF("Fetched Privacy false: {0}", error);
                    });
                }, ()=>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                }, Localizer.Localize("RedirectKey"), Localizer.Localize("CancelKey"), null);
            }, Localizer.Localize("AgreeKey"), null, null);
        }

        public void OnFacebookAction()
        {
            SocialUtils.OpenFb();
        }

        public void OnVkAction()
        {
            SocialUtils.OpenVk();
        }

        public void OnEmailAction()
        {
            SocialUtils.SendEmail();
        }

        public void OnRateUsAction()
        {
            // Marks the game rated before opening the store page, whatever the player does there.
            RpgData.IsGameRated = true;
            AppModel.AnController.RateUs("Settings");
            SocialUtils.OpenRateUs();
        }

        public void OnPrivacyAction()
        {

            // The stored audio flag flips: 0 becomes 1, and any other value becomes 0. The volume
            // and button label follow.
            int toggle = PlayerPrefs.GetInt("audio", 1);

            toggle = toggle == 0 ? 1 : 0;
            
            PlayerPrefs.SetInt("audio", toggle);

            AudioListener.volume = toggle > 0 ? 1.0f : 0.0f;

            UpdateAudioButton();
        }

        public void OnDropdownValueChanged()
        {

            // Dropdown indexes 0 to 7 map to fixed language names. Any other index leaves the
            // language unchanged.
            int langNumber = _language.value;

            if (langNumber == 0)
            {
                Log.Info("English");
                LocalizationManager.CurrentLanguage = "English";
            }
            else if (langNumber == 1)
            {
                Log.Info("Русский");
                LocalizationManager.CurrentLanguage = "Russian";
            }
            else if (langNumber == 2)
            {
                Log.Info("Українська");
                LocalizationManager.CurrentLanguage = "Ukrainian";
            }
            else if (langNumber == 3)
            {
                LocalizationManager.CurrentLanguage = "Spanish";
            }
            else if (langNumber == 4)
            {
                LocalizationManager.CurrentLanguage = "German";
            }
            else if (langNumber == 5)
            {
                LocalizationManager.CurrentLanguage = "Portuguese";
            }
            else if (langNumber == 6)
            {
                LocalizationManager.CurrentLanguage = "Italian";
            }
            else if (langNumber == 7)
            {
                LocalizationManager.CurrentLanguage = "French";
            }
        }

        private void InitDropdownView(string language)
        {
            // Only English, Russian and Ukrainian are mapped back to an index. Any other current
            // language leaves the dropdown at its existing value.
            if (language.Equals("English"))
            {
                _language.value = 0;

            }
            else if (language.Equals("Russian"))
            {
                _language.value = 1;
            }
            else if (language.Equals("Ukrainian"))
            {
                _language.value = 2;
            }
        }

        public void UpdateAudioButton()
        {
            int toggle = PlayerPrefs.GetInt("audio", 1);

            // Without an adopted button or a text child, the label update is skipped after
            // logging, although the volume has already been applied.
            if(null == audioButton)
            {
                Debug.Log("AudioButton null");
                return;
            }

            TextMeshProUGUI text = audioButton.transform.GetComponentInChildren<TextMeshProUGUI>();

            if (null == text)
            {
                Debug.Log("Text null");
                return;
            }

            // Picks one of two fixed labels depending on whether the stored audio flag is
            // positive.
            text.text = toggle > 0 ? "音量:开" : "音量:关";
        }
    }
}
