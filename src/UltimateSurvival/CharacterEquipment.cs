using UnityEngine;
using UnityLogger;
using Velnotia.UI;

namespace UltimateSurvival
{
	public class CharacterEquipment : MonoBehaviour
	{
		static ILog Log;
		
		static CharacterEquipment()
		{
			Log = LogManager.GetLogger("CharacterEquipment");
			Log.Color = Color.magenta;
		}
		
		private EquipmentUIHolder[] _equipmentHolders;

		/// <summary>
		/// Each cloth holder, the first main-tool holder and the first bag holder is applied once
		/// for the current state, then again on every update.
		/// </summary>
		private void Start()
		{
			_equipmentHolders = GetComponentsInChildren<EquipmentUIHolder>();

			foreach (var h in CharacterUIController.I.ClothHolders)
			{
				On_EquipmentChanged(h);
				h.Updated.AddListener(On_EquipmentChanged);
			}

			var mainTool = CharacterUIController.I.MainTool.ItemHolders[0];
			On_EquipmentChanged(mainTool);
			mainTool.Updated.AddListener(On_EquipmentChanged);
			var bag = CharacterUIController.I.Bag.ItemHolders[0];
			On_EquipmentChanged(bag);
			bag.Updated.AddListener(On_EquipmentChanged);
		}

		/// <summary>
		/// Stops at the first preview holder that shows the item or clears an emptied slot, so at
		/// most one handles it.
		/// </summary>
		private void On_EquipmentChanged(ItemHolder holder)
		{
			foreach (var previewHolder in _equipmentHolders)
			{
				if (previewHolder.TryConfigureEquipmentPreview(holder))
					break;
			}
		}
	}
}
