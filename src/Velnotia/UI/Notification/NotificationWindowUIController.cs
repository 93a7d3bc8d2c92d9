using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Localization;

namespace Velnotia.UI.Notification
{
    /// <summary>
    /// The one dialog window. Each Open call replaces the shown dialog: its texts, the callbacks of
    /// the OK and cancel buttons, and the optional text input or recipe list. The close button
    /// closes the dialog and then runs the dialog's close callback, when it has one.
    /// </summary>
    public class NotificationWindowUIController : AbstractUIController
    {
        public static NotificationWindowUIController I;

        [SerializeField] private TextMeshProUGUI _title;
        [SerializeField] private TextMeshProUGUI _description;
        [SerializeField] private Button _okButton;
        [SerializeField] private Button _cancelButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TMP_InputField _input;
        [SerializeField] private TextMeshProUGUI _recipes;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void OpenOk(string title, string desc, Action onOk, string okText = null)
        {
            Show(title, desc, onOk, okText ?? Localizer.Localize("OkKey"));
        }

        public void OpenOkCancel(string title, string desc, Action onOk, Action onCancel, string okText = null,
            string cancelText = null, Action onClose = null)
        {
            Show(title, desc, onOk, okText ?? Localizer.Localize("YesKey"), onCancel,
                cancelText ?? Localizer.Localize("NoKey"), onClose);
        }

        /// <summary>
        /// OK passes the field's text.
        /// </summary>
        public void OpenTextInput(string title, string desc, string text, int maxLength, Action<string> onOk,
            Action onCancel, string okText = null, string cancelText = null)
        {
            Show(title, desc, () => onOk(_input.text), okText ?? Localizer.Localize("OkKey"), onCancel,
                cancelText ?? Localizer.Localize("CancelKey"));
            _input.characterLimit = maxLength;
            _input.text = text;
            _input.gameObject.SetActive(true);
        }

        /// <summary>
        /// Lists the recipes one a line, e.g. "3x Wood -> Plank" with the names localized.
        /// </summary>
        public void OpenRecipes(string title, string desc, List<RecipeItem> recipes, Action onOk, string okText = null)
        {
            Show(title, desc, onOk, okText ?? Localizer.Localize("OkKey"));
            _recipes.text = string.Join("\n", recipes.Select(x => string.Format("{0}x {1} -> {2}", x.amount,
                LocalizerUtils.GetName(x.inputName), LocalizerUtils.GetName(x.outputName))));
            _recipes.gameObject.SetActive(true);
        }

        public void CloseCurrentWindow()
        {
            Close();
        }

        private void Show(string title, string desc, Action onOk, string okText, Action onCancel = null,
            string cancelText = null, Action onClose = null)
        {
            _title.text = title;
            _description.text = desc;
            SetButton(_okButton, onOk, okText);
            SetButton(_cancelButton, onCancel, cancelText);
            _closeButton.onClick.RemoveAllListeners();
            _closeButton.onClick.AddListener(() =>
            {
                CloseCurrentWindow();
                onClose.TryInvoke();
            });
            _input.gameObject.SetActive(false);
            _recipes.gameObject.SetActive(false);
            Open();
        }

        /// <summary>
        /// A button without a text is hidden.
        /// </summary>
        private void SetButton(Button button, Action action, string text)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => action.TryInvoke());
            button.gameObject.SetActive(text != null);
            var label = button.GetComponentInChildren<TextMeshProUGUI>(true);
            if (label != null)
            {
                label.text = text;
            }
        }
    }
}
