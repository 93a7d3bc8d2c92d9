/*
 * Turns the m_DOF and color correction effects on while the inventory is open and off when it
 * closes, by listening to the inventory controller's state.
 */
using UnityEngine;
using UltimateSurvival.StandardAssets;

namespace UltimateSurvival
{
    public class PlayerPauseHandler : MonoBehaviour
    {
        [SerializeField]
        DOF m_DOF;
        [SerializeField]
        ColorCorrection m_ColorCorrectionCurves;

        void Start()
        {
            MonoSingleton<InventoryController>.Instance.State.AddChangeListener(OnInventoryToggled);
        }

        void OnInventoryToggled()
        {
            var isClosed = MonoSingleton<InventoryController>.Instance.IsClosed;

            // Either effect may be unassigned, and a missing one is skipped.
            if (m_DOF)
                m_DOF.enabled = !isClosed;
            if (m_ColorCorrectionCurves)
                m_ColorCorrectionCurves.enabled = !isClosed;
        }
    }
}
