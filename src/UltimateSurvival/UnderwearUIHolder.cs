/*
 * Hides m_Underwear while the shown item has the Disable Underwear property, and shows it again
 * for other items or when the preview is cleared; a missing m_Underwear is skipped.
 */
using UnityEngine;

namespace UltimateSurvival
{
	public class UnderwearUIHolder : EquipmentUIHolder
	{
		[SerializeField]
		private GameObject m_Underwear;

		protected override void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
		{
			if (m_Underwear && holder.CurrentItem.HasProperty("Disable Underwear"))
			{
				m_Underwear.SetActive(false);
			}
			else if (m_Underwear)
			{
				m_Underwear.SetActive(true);
			}
			base.EnableActivePiece(holder, piece);
		}
		
		protected override void DisableActivePiece()
		{
			if (m_Underwear)
				m_Underwear.SetActive(true);
			base.DisableActivePiece();
		}
	}
}
