using System.Collections.Generic;
using UnityEngine;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;

namespace UltimateSurvival
{
	/// <summary>
	/// A construction site: one holder per required item, filled by the player from the inventory.
	/// </summary>
	public class ConstructableItem : InteractableObject, IInventoryTrigger, IRestorableItem<ConstructableItemDto>
	{
		[SerializeField] ConstructableSlotInfo[] m_RequiredItems;
		[SerializeField] Sprite m_Sprite;

		List<ItemHolder> m_ItemHolders;

		public ConstructableSlotInfo[] RequiredItems => m_RequiredItems;
		public Sprite Sprite => m_Sprite;

		public List<ItemHolder> ItemHolders
		{
			get { return m_ItemHolders ?? (m_ItemHolders = InventoryUtils.CreateListOfHolders(m_RequiredItems.Length)); }
		}

		public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
		{
			WindowsUIConroller.I.OpenConstructable(this);
		}

		/// <summary>
		/// Saves the items put in so far with the index of the holder each one is in.
		/// </summary>
		public ConstructableItemDto GetStorageData(BuildablePieceDto buildable)
		{
			var items = new List<SimpleItemDto>();
			var positions = new List<int>();
			for (int i = 0; i < ItemHolders.Count; i++)
			{
				if (ItemHolders[i].HasItem)
				{
					items.Add(new SimpleItemDto(ItemHolders[i].CurrentItem));
					positions.Add(i);
				}
			}
			return new ConstructableItemDto(buildable.objName, buildable.position, buildable.rotation, items, positions);
		}

		public void RestoreData(ConstructableItemDto data)
		{
			if (data.Items == null)
				return;
			var database = MonoSingleton<GameController>.Instance.ItemDatabase;
			for (int i = 0; i < data.Items.Count; i++)
				database.TryRestoreSlot(data.Items[i], ItemHolders[data.Positions[i]]);
		}
	}
}
