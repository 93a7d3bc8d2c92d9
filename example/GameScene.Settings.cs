using I2.Loc;
using TMPro;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.CrossPromo;
using Velnotia.UI;

namespace Example
{
    // The first scene's settings, rate us, the tutorial and the cross promo.
    public partial class GameScene
    {
        public RateUsUIController RateUs;
        public TutorialManager Tutorial;
        public CrossPromoController CrossPromo;

        void AddSettings()
        {
            // Settings: Awake looks up the dropdown "Language" and the audio button "Privacy" by name.
            var settings = Window<SettingsUIController>(Gui, "Settings");
            var root = settings.Root.transform;
            var language = Add<TMP_Dropdown>(root, "Language");
            language.onValueChanged.AddListener(i => settings.OnDropdownValueChanged());
            Set(settings, "_language", language);
            Set(settings, "_moreApps", Child(root, "MoreApps"));
            Set(settings, "m_Sensitivity", Add<Slider>(root, "Sensitivity"));
            Add<TextMeshProUGUI>(Tap(root, "Privacy", settings.OnPrivacyAction).transform, "Label");
            Tap(root, "Consent", settings.OnConcentAction);
            Tap(root, "Facebook", settings.OnFacebookAction);
            Tap(root, "Vk", settings.OnVkAction);
            Tap(root, "Email", settings.OnEmailAction);
            Tap(root, "RateUs", settings.OnRateUsAction);
            Add<TextMeshProUGUI>(Tap(root, "Close", settings.Close).transform, "Label").gameObject.AddComponent<Localize>().SetTerm("OkKey");

            RateUs = Window<RateUsUIController>(Gui, "RateUs");
            Set(RateUs, "m_RateBtn", Add<Button>(RateUs.Root.transform, "Rate"));
            Set(RateUs, "m_CancelBtn", Add<Button>(RateUs.Root.transform, "Cancel"));

            // The tutorial's windows go with their manager, which removes itself once the tutorial is over.
            // Blocks: the intro (Yes/No), a tree to look at whose sub-step is holding the gather button, the end.
            Tutorial = Add<TutorialManager>(Gui, "Tutorial");
            var intro = Add<IntroTutorialWindow>(Tutorial.transform, "Intro");
            Tap(intro.transform, "Yes", () => intro.OnClick(true));
            Tap(intro.transform, "No", () => intro.OnClick(false));
            var ok = Add<OkTutorialWindow>(Tutorial.transform, "Ok");
            Add<Button>(ok.transform, "OkButton");
            var hold = Add<ButtonTutorialWindow>(Tutorial.transform, "Hold");
            foreach (var window in new MonoBehaviour[] { intro, ok, hold })
                Set(window, "m_Text", Add<TextMeshProUGUI>(window.transform, "Text"));
            var tree = Child(Root.transform, "TutorialTree");
            tree.SetActive(false);
            var gather = new TutorialManager.TutorialEvent
            {
                m_EventKey = "HoldKey", m_EventDuration = 1f, m_Button = Add<MobileButton>(Gui, "Gather"), m_EventWindow = hold
            };
            var none = new TutorialManager.TutorialEvent[0];
            Set(Tutorial, "m_Blocks", new[]
            {
                new TutorialManager.TutorialBlock { m_Key = "IntroKey", m_Window = intro, m_Objects = new GameObject[0], m_Events = none },
                new TutorialManager.TutorialBlock { m_Key = "TreeKey", m_Window = ok, m_Objects = new[] { tree }, m_Events = new[] { gather } },
                new TutorialManager.TutorialBlock { m_Key = "DoneKey", m_Window = ok, m_Objects = new GameObject[0], m_Events = none },
            });

            // The cross promo object and its window, hidden until a promo is shown.
            CrossPromo = Add<CrossPromoController>(Gui, "CrossPromo");
            var promo = Child(CrossPromo.transform, "Window");
            promo.SetActive(false);
            CrossPromo.PromoWindow = promo;
            CrossPromo.FrameImage = Add<Image>(promo.transform, "Frame");
            CrossPromo.PromoImage = Add<Image>(promo.transform, "Icon");
            CrossPromo.NewText = Add<TextMeshProUGUI>(promo.transform, "New");
            CrossPromo.PlayBtn = Add<Button>(promo.transform, "Play");
            CrossPromo.PlayBtn.image = CrossPromo.PlayBtn.gameObject.AddComponent<Image>();
            CrossPromo.PlayBtnText = Add<TextMeshProUGUI>(CrossPromo.PlayBtn.transform, "Label");
            CrossPromo.OkBtn = Add<Button>(promo.transform, "Ok");
            Tap(promo.transform, "Close", CrossPromo.CloseWindow);
        }
    }
}
