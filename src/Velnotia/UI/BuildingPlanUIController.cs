using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI
{
    /// <summary>
    /// Building plan window: opens when the player opens the building plan, with one content page
    /// per tab.
    /// </summary>
    public class BuildingPlanUIController : AbstractUIController
    {
        public enum Tab
        {
            Building,
            Furniture,
        }

        public static BuildingPlanUIController I;

        [SerializeField] private Button _closeBtn;
        [Tooltip("One page per Tab, in the enum's order")]
        [SerializeField] private GameObject[] _tabs = new GameObject[0];

        public Tab CurrentTab { get; private set; }

        /// <summary>
        /// The piece picked for placing, if any.
        /// </summary>
        public GameObject SelectedPiece { get; private set; }

        protected override bool PausesGame
        {
            get { return false; }
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
            _closeBtn.onClick.AddListener(Close);
        }

        private void Start()
        {
            Player.OpenBuildingPlan.SetTryer(TryOpenBuildingPlan);
            Player.OpenBuildingPlan.AddListener(On_OpenBuildingPlan);
        }

        /// <summary>
        /// Only a living player opens the plan; putting it away always succeeds.
        /// </summary>
        private bool TryOpenBuildingPlan(bool open)
        {
            return !open || Player.Health.Current > 0f;
        }

        private void On_OpenBuildingPlan(bool open)
        {
            if (open && !m_Opened)
            {
                Open();
            }
        }

        public override void Open()
        {
            base.Open();
            ShowTab(CurrentTab);
        }

        /// <summary>
        /// Closing the window puts the building plan away.
        /// </summary>
        public override void Close()
        {
            var wasOpened = m_Opened;
            base.Close();
            SelectedPiece = null;
            if (wasOpened)
            {
                Player.OpenBuildingPlan.Try(false);
            }
        }

        /// <summary>
        /// Shows the tab with the given piece picked on it (null for none).
        /// </summary>
        public void PrepareView(Tab tab, GameObject piece)
        {
            CurrentTab = tab;
            SelectedPiece = piece;
            ShowTab(tab);
        }

        public void AddCloseListener(UnityAction callback)
        {
            _closeBtn.onClick.AddListener(callback);
        }

        /// <summary>
        /// Keeps the button's own Close, as a listener set in the scene would stay.
        /// </summary>
        public void RemoveAllCloseListeners()
        {
            _closeBtn.onClick.RemoveAllListeners();
            _closeBtn.onClick.AddListener(Close);
        }

        private void ShowTab(Tab tab)
        {
            for (int i = 0; i < _tabs.Length; i++)
            {
                _tabs[i].SetActive(i == (int)tab);
            }
        }
    }
}
