/*
 * Marks a scene object for a tutorial block and reports whether the local player's raycast is on
 * it. Init stores the block id and subscribes to raycast changes. Each change raises that block's
 * show message when the hit object is this one, and its hide message otherwise. The subscription
 * is removed on disable and on destroy.
 */
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UltimateSurvival;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialObject : MonoBehaviour
    {
        private int         m_BlockId;

        public void Init(int id)
        {
            m_BlockId = id;
            GameController.LocalPlayer.RaycastData.AddChangeListener(OnRaycastChanged);
        }

        private void OnDisable()
        {
            GameController.LocalPlayer.RaycastData.RemoveChangeListener(OnRaycastChanged);
        }

        private void OnDestroy()
        {
            GameController.LocalPlayer.RaycastData.RemoveChangeListener(OnRaycastChanged);
        }

        private void OnRaycastChanged()
        {
            if (GameController.LocalPlayer.RaycastData.Get() != null
                && GameController.LocalPlayer.RaycastData.Get().GameObject == gameObject)
            {
                EventManager.TriggerEvent(TutorialManager.EVENT_SHOW + m_BlockId);
                return;
            }
            
            EventManager.TriggerEvent(TutorialManager.EVENT_HIDE + m_BlockId);
        }
    }
}
