/*
 * Base window for a single event within a tutorial block. It starts hidden, and Open shows the
 * localized event text and records the block and event indices that subclasses use to report
 * completion.
 */
using Velnotia.Localization;
using TMPro;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialEventWindow : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI m_Text;

        protected int m_BlockId;
        protected int m_EventId;
        
        protected virtual void Awake()
        {
            // Hidden at startup, so it appears only once the manager opens it.
            gameObject.SetActive(false);
        }

        public virtual void Open(TutorialManager.TutorialEvent tutorialEvent, int blockId, int eventIndex)
        {
            m_Text.text     = Localizer.Localize(tutorialEvent.m_EventKey);
            m_BlockId       = blockId;
            m_EventId       = eventIndex;
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
