using System;
using TMPro;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Velnotia.UI;

namespace Example
{
    // The first scene's crafting window (its recipe list and details panel) and the main screen's
    // crafting button badge.
    public partial class GameScene
    {
        void AddCrafting()
        {
            // A child named after the field that holds it.
            T Part<T>(Component owner, string field, Transform parent = null) where T : Component
            {
                var c = Add<T>(parent ?? owner.transform, field);
                Set(owner, field, c);
                return c;
            }
            // A button whose tap calls the window's handler, as the scene's persistent listener does.
            Button Press(Component details, string field, CraftingUIController window, string handler)
            {
                var button = Tap(details.transform, field, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), window, handler));
                Set(details, field, button);
                button.gameObject.SetActive(false);
                return button;
            }

            var crafting = Window<CraftingUIController>(Gui, "Crafting");
            Tap(crafting.Root.transform, "Close", () => WindowsUIConroller.I.CloseCrafting());
            Part<ItemContainer>(crafting, "_recipes", crafting.Root.transform);
            var details = Part<CraftingDetailsUIController>(crafting, "_details", crafting.Root.transform);
            Part<Image>(details, "_image");
            Part<TextMeshProUGUI>(details, "_name");
            Part<TextMeshProUGUI>(details, "_description");
            Part<TextMeshProUGUI>(details, "_notificator").gameObject.AddComponent<Animator>();
            Part<TextMeshProUGUI>(details, "_levelReq");
            Part<Image>(details, "_locked");
            Part<TextMeshProUGUI>(details, "_pointsPrice", Press(details, "_learnBtn", crafting, "Learn").transform);
            var highlight = Child(Press(details, "_craftBtn", crafting, "Craft").transform, "Highlight");
            highlight.SetActive(false);
            Set(details, "_craftingBtnHighlight", highlight);
            var bar = Part<ProgressBar>(details, "_progressBar");
            Part<Image>(bar, "_bg");
            Part<Image>(bar, "_progress");
            for (int i = 0; i < 6; i++)
            {
                var slot = Child(details.transform, "Required");
                slot.AddComponent<RectTransform>();
                var required = slot.AddComponent<RequiredItemSlot>();
                Part<Image>(required, "_image");
                Part<TextMeshProUGUI>(required, "_text");
            }

            Part<TextMeshProUGUI>(Part<BadgeController>(WindowButton("Crafting").AddComponent<CraftingButtonController>(), "_badge"), "_counter");
        }
    }
}
