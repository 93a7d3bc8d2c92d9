/*
 * Displays a hunger or thirst damage message: Show sets the localized text and matching icon,
 * colors the text, and fires the Animator's Show trigger. Alpha reports the CanvasGroup's current
 * opacity.
 */
using Velnotia.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace UltimateSurvival.GUISystem
{
    /// <summary>
    /// RequireComponent makes Unity add these components, so the lazy GetComponent lookups below
    /// find them.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(Animator))]
    public class StatsMessageController : MonoBehaviour
    {
        [SerializeField] Sprite m_HungerIcon;
        [SerializeField] Sprite m_ThirstIcon;
        [SerializeField] Image m_Icon;
        [SerializeField] TextMeshProUGUI m_Text;


        private CanvasGroup m_CanvasGroup;
        private Animator m_Animator;


        public float Alpha
        {
            get
            {
                if (m_CanvasGroup == null)
                {
                    m_CanvasGroup = GetComponent<CanvasGroup>();
                }
                return m_CanvasGroup.alpha;
            }
        }


        private Animator Animator
        {
            get
            {
                if (m_Animator == null)
                {
                    m_Animator = GetComponent<Animator>();
                }
                return m_Animator;
            }
        }


        public void Show(StatMessageType type, Color color)
        {
            // Any other message type keeps the previous text and icon but still recolors and
            // replays the animation.
            switch (type)
            {
                case StatMessageType.Hunger:
                    m_Text.text = Localizer.Localize("HungerDamageKey");
                    m_Icon.sprite = m_HungerIcon;
                    break;
                case StatMessageType.Thirst:
                    m_Text.text = Localizer.Localize("ThirstDamageKey");
                    m_Icon.sprite = m_ThirstIcon;
                    break;
            }
            // The passed alpha is discarded and set to 1, so (1, 0, 0, 0.3) becomes opaque red.
            m_Text.color = new Color(color.r, color.g, color.b, 1);
            Animator.SetTrigger("Show");
        }
    }
}
