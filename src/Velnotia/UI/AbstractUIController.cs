using System.Collections.Generic;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Base of the game's windows: Open shows Root and Close hides it. While any window that
    /// pauses the game is open, the inventory state is Open.
    /// </summary>
    public abstract class AbstractUIController : GUIBehaviour
    {
        private static readonly HashSet<AbstractUIController> s_PausingWindows = new HashSet<AbstractUIController>();

        [SerializeField] private GameObject m_Root;

        protected bool m_Opened;

        public GameObject Root
        {
            get { return m_Root; }
        }

        /// <summary>
        /// False for overlays that the player plays on with.
        /// </summary>
        protected virtual bool PausesGame
        {
            get { return true; }
        }

        public virtual void Open()
        {
            m_Root.SetActive(true);
            m_Opened = true;
            UpdatePause();
        }

        public virtual void Close()
        {
            m_Root.SetActive(false);
            m_Opened = false;
            UpdatePause();
        }

        private void UpdatePause()
        {
            if (!PausesGame)
            {
                return;
            }
            if (m_Opened)
            {
                s_PausingWindows.Add(this);
            }
            else
            {
                s_PausingWindows.Remove(this);
            }
            // Windows destroyed while open no longer count.
            s_PausingWindows.RemoveWhere(x => x == null);
            MonoSingleton<InventoryController>.Instance.State.Set(s_PausingWindows.Count > 0
                ? ET.InventoryState.Open
                : ET.InventoryState.Closed);
        }
    }
}
