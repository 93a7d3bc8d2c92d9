// Stand-in for the Ultimate Survival asset's InventoryController.
using System.Collections.Generic;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace UltimateSurvival
{
	public static class ET
	{
		public enum InventoryState { Closed, Open }
	}

	// Adds and removes items across the named collections ("Pocket", "Bag") that the GUI's
	// containers show, and reports changes of the worn equipment (the "... Equipment" containers).
	public class InventoryController : MonoSingleton<InventoryController>
	{
		public Value<ET.InventoryState> State = new Value<ET.InventoryState>(ET.InventoryState.Closed);

		public Message<ItemHolder> EquipmentChanged = new Message<ItemHolder>();

		public ItemDatabase Database { get { return MonoSingleton<GameController>.Instance.ItemDatabase; } }

		public bool IsClosed { get { return State.Get() == ET.InventoryState.Closed; } }

		void Start()
		{
			foreach (var container in MonoSingleton<GUIController>.Instance.GetComponentsInChildren<ItemContainer>(true))
			{
				if (container.Name.EndsWith("Equipment"))
					container.ItemHolders.ForEach(x => x.Updated.AddListener(EquipmentChanged.Send));
			}
		}

		public bool AddItemToCollection(string itemName, int amount, string collection, out int added)
		{
			added = 0;
			if (Database.FindItemByName(itemName, out ItemData itemData))
				added = CollectionUtils.AddItem(itemData, amount, GetCollection(collection));
			return added > 0;
		}

		public bool RemoveItemFromCollection(string itemName, int amount, string collection, out int removed)
		{
			removed = CollectionUtils.RemoveItem(itemName, amount, GetCollection(collection));
			return removed > 0;
		}

		public bool CanAddItem(string itemName, int amount, string collection)
		{
			return Database.FindItemByName(itemName, out ItemData itemData)
				&& CollectionUtils.GetRoomFor(itemData, GetCollection(collection)) >= amount;
		}

		// Tops up stacks of the same item, then puts what is left in an empty holder.
		public bool TryAddItem(SavableItem item, string collection)
		{
			var holders = GetCollection(collection);
			foreach (var holder in holders)
			{
				if (holder.HasItem && holder.TryAddItem(item.ItemData, item.CurrentInStack, out int added))
					item.CurrentInStack -= added;
			}
			if (item.CurrentInStack == 0)
				return true;
			var empty = holders.Find(x => !x.HasItem);
			if (empty == null)
				return false;
			empty.SetItem(item);
			return true;
		}

		public bool TryRemoveItem(SavableItem item)
		{
			foreach (var container in MonoSingleton<GUIController>.Instance.GetComponentsInChildren<ItemContainer>(true))
			{
				var holder = container.ItemHolders.Find(x => x.CurrentItem == item);
				if (holder != null)
				{
					holder.SetItem(null);
					return true;
				}
			}
			return false;
		}

		// The item leaves the slot and lands in the world at the local player's feet.
		public bool Try_DropItem(SavableItem item, Slot slot)
		{
			slot.ItemHolder.SetItem(null);
			var dropped = new GameObject(item.Name);
			if (GameController.LocalPlayer)
				dropped.transform.position = GameController.LocalPlayer.transform.position;
			return true;
		}

		List<ItemHolder> GetCollection(string name)
		{
			return MonoSingleton<GUIController>.Instance.GetContainer(name).ItemHolders;
		}
	}
}
