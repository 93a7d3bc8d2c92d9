/*
 * Shows a rate-the-game prompt at most once per session while the game is unrated. It triggers on
 * level-ups that hit a configured multiple, deferred until any active interaction stops, or when a
 * building plan closes after an object was placed.
 */
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Core.Utils;

namespace Velnotia.UI
{
    public class RateUsUIController : AbstractUIController
    {
        [SerializeField] private Button m_RateBtn;
        [SerializeField] private Button m_CancelBtn;

        private bool m_ShowAfterBuild;
        private bool m_ShowOnInteractStop;
        private bool m_ShowedThisSession;

        /// <summary>
        /// Becomes false once the game is rated or the prompt has been opened this session.
        /// </summary>
        bool ShowRateUs
        {
            get { return !Storage.RpgData.IsGameRated && !m_ShowedThisSession; }
        }

        void Awake()
        {
            m_RateBtn.onClick.AddListener(On_Rate);
            m_CancelBtn.onClick.AddListener(On_Cancel);
            // Listeners are added only if the prompt may show at Awake. If the game is already
            // rated then, this session never listens.
            if(ShowRateUs)
            {
                Player.Level.AddChangeListener(On_ChangedLevel);
                Player.OpenBuildingPlan.AddListener(On_StartBuilding);
                Player.PlaceObject.AddListener(On_ObjectPlaced);
                Player.Interact.AddStopListener(On_InteractStop);
            }
        }

        public override void Open()
        {
            base.Open();
            // Set after opening so every trigger path below is blocked for the rest of the
            // session.
            m_ShowedThisSession = true;
            AppModel.AnController.RateUsShow();
        }

        void On_Rate()
        {
            // Marks the game rated before leaving for the store page, which also blocks future
            // prompts through ShowRateUs.
            if(!Storage.RpgData.IsGameRated)
            {
                Storage.RpgData.IsGameRated = true;
                AppModel.AnController.RateUs("Window");
                SocialUtils.OpenRateUs();
                Close();
            }
        }

        void On_Cancel()
        {
            Close();
            AppModel.AnController.RateUsCancel();
        }

        void On_ObjectPlaced()
        {
            m_ShowAfterBuild = true;
        }

        void On_ChangedLevel()
        {
            // Example: with RateUsLevel 5, levels 5, 10 and 15 qualify. During an interaction, the
            // prompt waits for On_InteractStop instead of opening.
            if((Player.Level.Get() % AppModel.GameState.InGameConfig.RateUsLevel == 0)
                && ShowRateUs)
            {
                if(!Player.Interact.Active)
                {
                    Open();
                }
                else
                {
                    m_ShowOnInteractStop = true;
                }
            }
        }

        void On_InteractStop()
        {
            if(m_ShowOnInteractStop)
            {
                Open();
                m_ShowOnInteractStop = false;
            }
        }

        /// <summary>
        /// Opening a building plan clears the placement flag. Closing it after at least one
        /// placement opens the prompt if it is still allowed.
        /// </summary>
        void On_StartBuilding(bool open)
        {
            if(open)
            {
                m_ShowAfterBuild = false;
            }
            else if(m_ShowAfterBuild
                && ShowRateUs)
            {
                Open();
            }
        }
    }
}
