/*
 * Keeps the RpgData backpack flag in step with the bag preview: true when a piece is shown, false
 * when it is hidden.
 */
using Velnotia.Storage;

namespace UltimateSurvival
{
	public class BackpackUIHolder : EquipmentUIHolder
	{
		protected override void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
		{
			RpgData.IsWearingBackPack.Set(true);
			base.EnableActivePiece(holder, piece);
		}

		protected override void DisableActivePiece()
		{
			RpgData.IsWearingBackPack.Set(false);
			base.DisableActivePiece();
		}
	}
}
