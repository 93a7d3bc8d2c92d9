using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using Velnotia.Core;
using Velnotia.Localization;

namespace Velnotia.UI
{
	/// <summary>
	/// Control window for smelting stations (fuel, input and output)
	/// </summary>
	public class BurnableItemInteractableUIController : SkipableProgressUIController<BurnableItemInteractable>
	{
        /// <summary>
        /// Singletone.
        /// </summary>
        public static BurnableItemInteractableUIController I;

        [SerializeField] private TextMeshProUGUI _title;

        // Containers
        private ItemContainer m_FuelContainer;
        private ItemContainer m_InputContainer;
        private ItemContainer m_ResultContainer;

        private SavableItem _selectedItem;

		protected override void Awake()
		{
			if (I != null && I != this)
			{
				Destroy (this);
				return;
			}
			I = this;

			base.Awake();

            m_FuelContainer = transform.FindDeepChild("Fuel").GetComponent<ItemContainer>();
            m_InputContainer = transform.FindDeepChild("Input").GetComponent<ItemContainer>();
            m_ResultContainer = transform.FindDeepChild("Result").GetComponent<ItemContainer>();
        }

        public override void Open(BurnableItemInteractable item)
		{
            if(!m_Opened)
            {
                _title.text = LocalizerUtils.GetName(item.WorkstationName);
            }

			base.Open(item);
		}

		/// <summary>
		/// Pair every subscribe with exactly one unsubscribe, as each call adds the handlers again.
		/// </summary>
		public void SubscribeForInventorySlots()
		{
			InventoryUIController.I.ItemContainers.ForEach(Subscribe);
            Subscribe(m_ResultContainer);
		}

		public void UnsubscribeForInventorySlots()
		{
            InventoryUIController.I.ItemContainers.ForEach(Unsubscribe);
            Unsubscribe(m_ResultContainer);
        }

		/// <summary>
		/// Binds the containers to the station's holders: the fuel slot takes items with the fuel
		/// property, the input slot items with the burn property that name a product of this
		/// station.
		/// </summary>
		protected override void OpenSpecific()
		{
            m_FuelContainer.Setup(m_CurrentItem.FuelHolder);
            m_InputContainer.Setup(m_CurrentItem.InputHolder);
            m_ResultContainer.Setup(m_CurrentItem.OutputHolder);

            var fuelRequired = m_FuelContainer.Slots[0].RequiredProperties.List;
            fuelRequired.Clear();
            fuelRequired.Add(m_CurrentItem.FuelPropertyName);

            var inputRequired = m_InputContainer.Slots[0].RequiredProperties.List;
            inputRequired.Clear();
            inputRequired.Add(m_CurrentItem.InputPropertyName);
            inputRequired.Add(m_CurrentItem.WorkstationName);
        }

        protected override int GetSkipPrice()
        {
            return AppModel.GameState.InGameConfig.PriceToSkipCrafting;
        }

        private void Subscribe(ItemContainer container)
        {
            container.Slot_PointerDown += OnPointerDown;
            container.Slot_BeginDrag += OnBeginDrag;
            container.Slot_EndDrag += OnEndDrag;
        }

        private void Unsubscribe(ItemContainer container)
        {
            container.Slot_PointerDown -= OnPointerDown;
            container.Slot_BeginDrag -= OnBeginDrag;
            container.Slot_EndDrag -= OnEndDrag;
        }

        private void OnPointerDown(PointerEventData data, Slot slot)
        {
            _selectedItem = slot.CurrentItem;
        }

        /// <summary>
        /// Hints which of the fuel and input slots take the dragged item.
        /// </summary>
        private void OnBeginDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            if (_selectedItem == null)
            {
                return;
            }
            m_FuelContainer.Slots.ForEach(x => x.Hint(x.AllowsItem(_selectedItem)));
            m_InputContainer.Slots.ForEach(x => x.Hint(x.AllowsItem(_selectedItem)));
        }

        private void OnEndDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            m_FuelContainer.Slots.ForEach(x => x.Hint(false));
            m_InputContainer.Slots.ForEach(x => x.Hint(false));
        }
    }
}
