/*
 * Drives the window of a single-input workstation. On open, it binds the input and result item
 * containers to the workstation's holders, loads the recipes that workstation takes, and limits
 * the input slot to items carrying the workstation name. While subscribed to inventory and result
 * slot events, a pointer-down remembers the touched item, a begin-drag highlights input slots that
 * would accept it, and an end-drag restores the input rule and clears the highlights. The skip
 * price is read from the in-game config.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UltimateSurvival.GUISystem;
using UltimateSurvival;
using TMPro;
using Velnotia;
using Velnotia.Localization;
using Velnotia.UI.Notification;
using Velnotia.Core;
using UnityLogger;

namespace Velnotia.UI
{
	/// <summary>
	/// Control window for interactable workstations (input-only)
	/// </summary>
	public class OneItemInteractableUIController : SkipableProgressUIController<OneItemInteractable>
	{
        private static ILog Log = LogManager.GetLogger("OneItemInteractableUIController");

        static OneItemInteractableUIController()
        {
            Log.Color = Color.yellow;
        }

        /// <summary>
        /// Singletone.
        /// </summary>
        public static OneItemInteractableUIController I;

        [SerializeField] private TextMeshProUGUI _title;

        // Containers
        private ItemContainer m_InputContainer;
        private ItemContainer m_ResultContainer;

        // DATA
        private SavableItem _selectedItem;
		private List<RecipeItem> _recipesList;

		/// <summary>
		/// A second instance destroys only this component, not its GameObject, and returns before
		/// base.Awake, so it never initializes.
		/// </summary>
		protected override void Awake()
		{
			if (I != null && I != this)
			{
				Destroy (this);
				return;
			}
			I = this;

			base.Awake();

            // Both containers are found by child name anywhere under this transform. OpenSpecific
            // and the drag handlers assume both exist and that each has a first slot.
            m_InputContainer = transform.FindDeepChild("Input").GetComponent<ItemContainer>();
            m_ResultContainer = transform.FindDeepChild("Result").GetComponent<ItemContainer>();
        }

        public override void Open(OneItemInteractable item)
		{
            // The title is set only when the window is not already open, so reopening while open
            // keeps the current title.
            if(!m_Opened)
            {
                _title.text = LocalizerUtils.GetName(item.WorkstationName);
            }

			base.Open(item);
		}

        public void OpenRecipesBtnAction()
        {
            Log.Info("OpenRecipesBtnAction");

            // _recipesList is filled by InitRecipes during OpenSpecific, so this button expects
            // the window to have been opened before it is pressed.
            NotificationWindowUIController.I.OpenRecipes(LocalizerUtils.GetName(m_CurrentItem.WorkstationName), string.Empty, _recipesList,
                NotificationWindowUIController.I.CloseCurrentWindow, null);
        }

		/// <summary>
		/// Subscribes for inventory slots to listen to PointerDown, BeginDrag, EndDrag events
		/// </summary>
		public void SubscribeForInventorySlots()
		{
			// Pair this with UnsubscribeForInventorySlots. Calling it twice adds each handler
			// twice, so every slot event would run the handler twice.
			InventoryUIController.I.ItemContainers.ForEach(x => 
                {
                    x.Slot_PointerDown += OnPointerDown;
                    x.Slot_BeginDrag += OnBeginDrag;
                    x.Slot_EndDrag += OnEndDrag;
                });
            m_ResultContainer.Slot_PointerDown += OnPointerDown;
            m_ResultContainer.Slot_BeginDrag += OnBeginDrag;
            m_ResultContainer.Slot_EndDrag += OnEndDrag;
		}

		/// <summary>
		/// Unsubscribes for inventory slots to listen to PointerDown, BeginDrag, EndDrag events
		/// </summary>
		public void UnsubscribeForInventorySlots()
		{
            InventoryUIController.I.ItemContainers.ForEach(x =>
                {
                    x.Slot_PointerDown -= OnPointerDown;
                    x.Slot_BeginDrag -= OnBeginDrag;
                    x.Slot_EndDrag -= OnEndDrag;
                });
            m_ResultContainer.Slot_PointerDown -= OnPointerDown;
            m_ResultContainer.Slot_BeginDrag -= OnBeginDrag;
            m_ResultContainer.Slot_EndDrag -= OnEndDrag;
        }

		protected override void OpenSpecific()
		{
            m_InputContainer.Setup(m_CurrentItem.InputHolder);
            m_ResultContainer.Setup(m_CurrentItem.OutputHolder);

            InitRecipes(m_CurrentItem.WorkstationName);

            // The list is cleared first so repeated opens don't stack names. This leaves the
            // workstation name as the first input slot's only required property.
            m_InputContainer.Slots[0].RequiredProperties.List.Clear();
            m_InputContainer.Slots[0].RequiredProperties.List.Add(m_CurrentItem.WorkstationName);
        }

        protected override int GetSkipPrice()
        {
            return AppModel.GameState.InGameConfig.PriceToSkipCrafting;
        }

        private void InitRecipes(string workstationName)
        {
            Log.Info("recepies: " + workstationName);
            _recipesList = MonoSingleton<GameController>.Instance.ItemDatabase.GetInputElements(workstationName);
            foreach (var recipe in _recipesList)
            {
                Log.Info(recipe.ToString());
            }
        }

        private void OnPointerDown(PointerEventData data, Slot slot)
        {
            // Remembered for OnBeginDrag, which reads it when the drag starts.
            _selectedItem = slot.CurrentItem;
        }

        private void OnBeginDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            // Suppose the result slot holds an item, and the remembered item's name differs from
            // the first required item of that result's recipe. Then the input slot's only
            // requirement is swapped for another string until OnEndDrag. Example: if the result is
            // made from Wood, dragging Stone swaps the rule, while dragging Wood keeps the
            // workstation name.
            if (m_ResultContainer.Slots[0].HasItem)
            {
                var ingredientName = m_ResultContainer.Slots[0].CurrentItem.ItemData.MadableRecipe.RequiredItems[0].Name;
                if(_selectedItem != null && ! _selectedItem.Name.Equals(ingredientName) )
                {
                    m_InputContainer.Slots[0].RequiredProperties.List.Clear();
                    m_InputContainer.Slots[0].RequiredProperties.List.Add("dummyValueToPreventPuttingInHolder");
                }
            }

            // Each input slot is lit or dimmed by whether it allows the remembered item under the
            // rule set above. With nothing remembered, no hint changes.
            m_InputContainer.Slots.ForEach(x =>
            {
                if(_selectedItem != null)
                    x.Hint(x.AllowsItem(_selectedItem));
            });
        }

        private void OnEndDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            // Restores the rule from OpenSpecific, undoing any swap made in OnBeginDrag, and then
            // turns every input hint off.
            m_InputContainer.Slots[0].RequiredProperties.List.Clear();
            m_InputContainer.Slots[0].RequiredProperties.List.Add(m_CurrentItem.WorkstationName);

            m_InputContainer.Slots.ForEach(y => y.Hint(false));
        }
    }
}
