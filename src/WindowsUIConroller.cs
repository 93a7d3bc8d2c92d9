/*
 * Opens combinations of game panels and wires what closing them does. Each inventory-based method
 * opens its panels, then clears InventoryUIController's close listeners and registers new ones, so
 * closing the inventory also closes the companion panels of the current combination. Building mode
 * works the same way through BuildingPlanUIController, and player death leaves it.
 */
using Menu;
using Velnotia.UI;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityLogger;
using UnityEngine;

public class WindowsUIConroller : GUIBehaviour {

	static ILog Log;
	static WindowsUIConroller()
    {
        Log = LogManager.GetLogger("WindowsUIConroller");
        Log.Color = Color.white;
    }
	public static WindowsUIConroller I;

	/// <summary>
	/// Keeps one instance in I; a later duplicate destroys only its own component, not its
	/// GameObject.
	/// </summary>
	void Awake()
	{
		if(I != null && I != this) 
		{
			Destroy(this);
			return;
		}
		I = this;
	}

	void Start()
	{
		Player.Death.AddListener(OnPlayerDeath);
	}

	public void OpenInventory()
	{
        // Slot subscription happens before the panels open and is undone by the first close
        // listener.
        CharacterUIController.I.SubscribeForInventorySlots();
        CharacterUIController.I.Open();
        InventoryUIController.I.Open();

        // Clearing first drops listeners left by an earlier combination, which would otherwise
        // close panels that are not part of this one.
        InventoryUIController.I.RemoveAllCloseListeners();
        InventoryUIController.I.AddCloseListener( CharacterUIController.I.UnsubscribeForInventorySlots );
        InventoryUIController.I.AddCloseListener( CharacterUIController.I.Close );
        InventoryUIController.I.AddCloseListener( InventoryUIController.I.Close );
	}

	public void CloseInventory()
	{
        InventoryUIController.I.CloseBtnAction();
	}

	public void OpenCrafting()
	{
		CraftingUIController.I.Open();
	}
	public void CloseCrafting()
	{
		CraftingUIController.I.Close();
	}
	public void OpenLootObject(LootObject lootObject)
	{
		InventoryUIController.I.Open();
		// Loot replaces the character panel next to the inventory; its close listeners close only
		// the loot and inventory panels.
		CharacterUIController.I.Close();
		LootUIController.I.Open(lootObject);

		InventoryUIController.I.RemoveAllCloseListeners();
        InventoryUIController.I.AddCloseListener( LootUIController.I.Close );
        InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
	}

	public void OpenConstructable(ConstructableItem constructable)
	{
		InventoryUIController.I.Open();
		CharacterUIController.I.Close();
		ConstructableUIController.I.Open(constructable);

		InventoryUIController.I.RemoveAllCloseListeners();
        InventoryUIController.I.AddCloseListener( ConstructableUIController.I.Close );
        InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
	}

	public void OpenOneItemMadable(OneItemInteractable item)
	{
        // Same pattern as OpenInventory, with the one-item panel in the character panel's role.
        OneItemInteractableUIController.I.SubscribeForInventorySlots();
        InventoryUIController.I.Open();
        OneItemInteractableUIController.I.Open(item);

        InventoryUIController.I.RemoveAllCloseListeners();
        InventoryUIController.I.AddCloseListener(OneItemInteractableUIController.I.UnsubscribeForInventorySlots);
        InventoryUIController.I.AddCloseListener( OneItemInteractableUIController.I.Close );
        InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
	}

	public void OpenBurnableItem(BurnableItemInteractable item)
	{
		BurnableItemInteractableUIController.I.SubscribeForInventorySlots();
		InventoryUIController.I.Open();
        CharacterUIController.I.Close();
		BurnableItemInteractableUIController.I.Open(item);

		InventoryUIController.I.RemoveAllCloseListeners();
		InventoryUIController.I.AddCloseListener(BurnableItemInteractableUIController.I.UnsubscribeForInventorySlots);
		InventoryUIController.I.AddCloseListener( BurnableItemInteractableUIController.I.Close );
        InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);

        InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
	}

    public void OpenShop()
    {
		Velnotia.UI.Shop.ShopUIController.I.Open();
    }
	public void OpenBuildable()
	{
        // Hides the action buttons, navigation buttons and level progress, and registers close
        // listeners that restore all three when the building plan closes, before asking the player
        // to open the plan.
        GameActionsUIController.I.ActionButtonsOff();
        NavigationButtonsUIController.I.ButtonsOff();
        LevelProgressUIController.I.Close();

        BuildingPlanUIController.I.RemoveAllCloseListeners();
        BuildingPlanUIController.I.AddCloseListener(GameActionsUIController.I.ActionButtonsOn);
        BuildingPlanUIController.I.AddCloseListener(NavigationButtonsUIController.I.ButtonsOn);
        BuildingPlanUIController.I.AddCloseListener(LevelProgressUIController.I.Open);
        Player.OpenBuildingPlan.Try(true);
	}

    void OnPlayerDeath()
    {
        // Closes the building plan and turns both button sets back on directly.
        BuildingPlanUIController.I.Close();
        GameActionsUIController.I.ActionButtonsOn();
        NavigationButtonsUIController.I.ButtonsOn();
    }
}
