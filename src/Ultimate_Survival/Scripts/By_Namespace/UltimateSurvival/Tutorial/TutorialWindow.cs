/*
 * Abstract base for block windows, which start hidden. Open reports the step, shows the block's
 * localized text, enables each block object and attaches a TutorialObject to it, keeps the
 * callback, then shows the window.
 */
using static Velnotia.Core.AppModel;
using Velnotia.Localization;
using System;
using TMPro;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public abstract class TutorialWindow : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI m_Text;

        protected int           m_BlockId;
        protected Action        m_Callback;
        
        protected virtual void Awake()
        {
            gameObject.SetActive(false);
        }
        
        public virtual void Open(TutorialManager.TutorialBlock block, int id, Action callback = null)
        {
            AnController.TutorialStep(id);
            m_Text.text = Localizer.Localize(block.m_Key);
            m_BlockId   = id;
            
            foreach (var obj in block.m_Objects)
            {
                obj.SetActive(true);
                obj.AddComponent<TutorialObject>().Init(id);
            }
            // The callback is stored rather than invoked. A subclass such as OkTutorialWindow runs
            // it when the player confirms.
            m_Callback  = callback;
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
