/*
 * Tutorial event window that completes its step once a mobile button has been held continuously
 * for longer than the event's duration. Open copies the button and the duration from the event,
 * and Update adds frame time while the button is held. The hold time resets to zero whenever the
 * button is released or absent.
 */
using static Velnotia.Core.AppModel;
using Velnotia.UI;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class ButtonTutorialWindow : TutorialEventWindow
    {
        private MobileButton m_Button;
        private float        m_Duration;
        private float        m_PressDuration;

        public override void Open(TutorialManager.TutorialEvent tutorialEvent, int blockId, int eventIndex)
        {
            base.Open(tutorialEvent, blockId, eventIndex);
            m_Button        =  tutorialEvent.m_Button;
            m_Duration      =  tutorialEvent.m_EventDuration;
        }

        private void Update()
        {
            if (m_Button != null && m_Button.IsPressed)
            {
                m_PressDuration += Time.deltaTime;
                if (m_PressDuration > m_Duration)
                {
                    // The step id packs block and event as digits, e.g. block 2, event 3 gives 23.
                    // The message name concatenates them as text to match the name the manager
                    // listens for.
                    AnController.TutorialStepOk(m_BlockId * 10 + m_EventId);
                    EventManager.TriggerEvent(TutorialManager.NEXT_EVENT + m_BlockId + m_EventId);
                }
            } else {
                m_PressDuration = 0.0f;
            }
        }
    }
}
