using System.Linq;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;

namespace UltimateSurvival
{
	/// <summary>
	/// Puts a saved item back into a holder: its count and, for an ItemDto, the saved current
	/// values of its float properties. Nothing is restored for a missing or empty entry.
	/// </summary>
	public partial class Database
	{
		public bool TryRestoreSlot(SimpleItemDto itemDto, ItemHolder holder)
		{
			if (itemDto == null || itemDto.ItemCount <= 0 || !FindItemByName(itemDto.ItemName, out ItemData itemData))
				return false;
			var item = new SavableItem(itemData, itemDto.ItemCount);
			if (itemDto is ItemDto withProperties)
			{
				for (int i = 0; i < withProperties.propertyNames.Count; i++)
				{
					var property = item.GetPropertyValue(withProperties.propertyNames[i]);
					var value = property.Float;
					value.Current = withProperties.propertyValues[i];
					property.SetValue(ItemProperty.Type.Float, value);
				}
			}
			holder.SetItem(item);
			return true;
		}
	}

	/// <summary>
	/// A storage box saves one entry per holder (null for an empty one) and gets them back.
	/// </summary>
	public partial class LootObject : IRestorableItem<StorageBoxDto>
	{
		public StorageBoxDto GetStorageData(BuildablePieceDto buildable)
		{
			var items = ItemHolders.Select(x => x.HasItem ? ItemDto.CreateFromItemHolder(x) : null).ToList();
			return new StorageBoxDto(buildable.objName, buildable.position, buildable.rotation, items);
		}

		public void RestoreData(StorageBoxDto data)
		{
			var database = MonoSingleton<GameController>.Instance.ItemDatabase;
			for (int i = 0; i < data.storedItems.Count && i < ItemHolders.Count; i++)
				database.TryRestoreSlot(data.storedItems[i], ItemHolders[i]);
		}
	}
}

namespace UltimateSurvival.Building
{
	/// <summary>
	/// A plain piece saves where it stands and is put back there.
	/// </summary>
	public partial class BuildingPiece : IRestorableItem<BuildablePieceDto>
	{
		public BuildablePieceDto GetStorageData(BuildablePieceDto buildable)
		{
			return buildable;
		}

		public void RestoreData(BuildablePieceDto data)
		{
			transform.position = Vector3Dto.ParseToVector3(data.position);
			transform.eulerAngles = Vector3Dto.ParseToVector3(data.rotation);
		}
	}
}
