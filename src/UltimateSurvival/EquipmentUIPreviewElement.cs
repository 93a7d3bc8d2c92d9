/*
 * A preview piece named by its inspector item name, remembering the holder it shows.
 */
using UnityEngine;

namespace UltimateSurvival
{
	public class EquipmentUIPreviewElement : MonoBehaviour
	{
		[SerializeField]
		private string m_itemName;

		public string ItemName
		{
			get { return m_itemName; }
		}

		public ItemHolder CorrespondingHolder { get; set; }
	}
}
