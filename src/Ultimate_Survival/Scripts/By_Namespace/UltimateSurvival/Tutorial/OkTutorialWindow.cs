/*
 * Tutorial window dismissed by its one child button: a click reports the block step, runs the
 * callback given to Open, then hides the window.
 */
using static Velnotia.Core.AppModel;
using Velnotia.UI;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class OkTutorialWindow : TutorialWindow
    {
        private Button m_okButton;

        protected override void Awake()
        {
            base.Awake();
            // Inactive children are included, because base.Awake has just deactivated this object.
            m_okButton = GetComponentInChildren<Button>(true);
            m_okButton.onClick.AddListener(On_Click);
        }

        private void On_Click()
        {
            AnController.TutorialStepOk(m_BlockId);
            m_Callback?.Invoke();
            Close();
        }
    }
}
