// Stand-in for TextMesh Pro (TMPro) text and dropdown components: they hold their state; nothing is drawn (engine stub; see README).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private int _value;

        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        public int value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class TMP_InputField : Selectable
    {
        [SerializeField] private string _text = "";

        public int characterLimit { get; set; }

        // Text set from code is cut to the limit, as typed text would be.
        public string text
        {
            get { return _text; }
            set { _text = characterLimit > 0 && value != null && value.Length > characterLimit ? value.Substring(0, characterLimit) : value ?? ""; }
        }
    }
}
