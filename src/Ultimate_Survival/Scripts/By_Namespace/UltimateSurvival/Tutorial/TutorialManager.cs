/*
 * Runs the tutorial as an ordered array of blocks, advanced by string-named EventManager messages.
 * Block 0 opens on Start. NEXT closes the current block and opens the next one, whose window
 * callback subscribes to that block's show and hide messages from TutorialObject. A show message
 * opens the current event window and waits for its completion message, which hides it and moves
 * on. FINISH, or the last block's callback, unsubscribes and clears the saved tutorial flag.
 */
using Velnotia.Localization;
using Velnotia.Storage;
using System;
using TMPro;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UltimateSurvival;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialManager : MonoSingleton<TutorialManager>
    {
        public static readonly string EVENT_SHOW = "TutorialEvent_Show_";
        public static readonly string EVENT_HIDE = "TutorialEvent_Hide_";
        
        public static readonly string FINISH = "TutorialEvent_Finish";
        public static readonly string NEXT = "TutorialEvent_Next";
        public static readonly string NEXT_EVENT = "TutorialEvent_Next_Event_";

        /// <summary>
        /// One event: its text key, the hold time and button used by button events, and the window
        /// that shows it.
        /// </summary>
        [Serializable]
        public class TutorialEvent
        {
            public string               m_EventKey;
            public float                m_EventDuration;
            public Velnotia.UI.MobileButton m_Button;
            
            public TutorialEventWindow  m_EventWindow;
        }

        /// <summary>
        /// One block: its text key, the objects tagged when it opens, and its ordered events.
        /// </summary>
        [Serializable]
        public class TutorialBlock
        {
            public string               m_Key;
            public TutorialWindow       m_Window;
            public GameObject[]         m_Objects;
            public TutorialEvent[]      m_Events;
        }
        
        [SerializeField] private TutorialBlock[]   m_Blocks;
        
        private          int m_TutorialStep       = 0;
        private          int m_CurrentEventIndex  = 0;

        private void Awake()
        {
            // If the tutorial is already done or skipped, the manager removes itself before
            // subscribing to anything.
            if (!RpgData.ShowTutorial)
            {
                Destroy(gameObject);
                return;
            }

            EventManager.StartListening(FINISH, On_EndTutorial);
            EventManager.StartListening(NEXT, On_Next);
        }

        private void Start()
        {
            // The first block opens with no callback, so no show or hide messages are subscribed
            // for block 0.
            m_Blocks[m_TutorialStep].m_Window.Open(m_Blocks[m_TutorialStep], m_TutorialStep);
        }

        private void On_EndTutorial()
        {
            EventManager.StopListening(NEXT, On_Next);
            EventManager.StopListening(FINISH, On_EndTutorial);
            RpgData.ShowTutorial = false;
            Destroy(gameObject);
        }

        private void On_TutorialEventShow()
        {
            // The name concatenates the indices as text, e.g. step 2, event 0 gives
            // TutorialEvent_Next_Event_20, which matches the name ButtonTutorialWindow raises.
            EventManager.StartListening(NEXT_EVENT + m_TutorialStep + m_CurrentEventIndex, On_TutorialNextEvent);
            var tutorialEvent               = m_Blocks[m_TutorialStep].m_Events[m_CurrentEventIndex];
            tutorialEvent.m_EventWindow.Open(tutorialEvent, m_TutorialStep, m_CurrentEventIndex);
        }

        private void On_TutorialEventHide()
        {
            EventManager.StopListening(NEXT_EVENT + m_TutorialStep + m_CurrentEventIndex, On_TutorialNextEvent);
            var tutorialEvent               = m_Blocks[m_TutorialStep].m_Events[m_CurrentEventIndex];
            tutorialEvent.m_EventWindow.Close();
        }

        private void On_TutorialNextEvent()
        {
            On_TutorialEventHide();
            
            m_CurrentEventIndex++;
            
            // While events remain, it returns, and the next event waits for another show message.
            // Once all events are done, the block ends as if NEXT had arrived.
            if (m_CurrentEventIndex < m_Blocks[m_TutorialStep].m_Events.Length)
            {
                UnityLogger.Log.ErrF("Block #{0} do not have event {1}", m_TutorialStep, m_CurrentEventIndex);
                return;
            }
            On_Next();
        }

        private void On_Next()
        {
            m_CurrentEventIndex = 0;
            // These subscriptions are removed before the step index changes, because their names
            // embed it.
            EventManager.StopListening(EVENT_SHOW + m_TutorialStep, On_TutorialEventShow);
            EventManager.StopListening(EVENT_HIDE + m_TutorialStep, On_TutorialEventHide);
            
            m_Blocks[m_TutorialStep].m_Window.Close();
            
            m_TutorialStep++;
            // The callback runs when the window reports completion. On the last block it ends the
            // tutorial instead of subscribing to event messages.
            m_Blocks[m_TutorialStep].m_Window.Open(m_Blocks[m_TutorialStep], m_TutorialStep, () =>
            {
                if(m_TutorialStep == m_Blocks.Length - 1)
                {
                    EventManager.StopListening(NEXT, On_Next);
                    EventManager.StopListening(FINISH, On_EndTutorial);
                    RpgData.ShowTutorial = false;
                    return;
                }
                
                EventManager.StartListening(EVENT_SHOW + m_TutorialStep, On_TutorialEventShow);
                EventManager.StartListening(EVENT_HIDE + m_TutorialStep, On_TutorialEventHide);
            });
        }
    }
}
