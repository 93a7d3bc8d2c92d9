using UnityEngine;

namespace UltimateSurvival
{
	public class EquipmentUIHolder : MonoBehaviour
	{
		[SerializeField]
		string[] m_requiredCategories;

		private EquipmentUIPreviewElement[] _equipmentPreview;
		private EquipmentUIPreviewElement _categoryActivePiece;

		private void Awake()
		{
			// Includes inactive children, so hidden previews can be found and shown later.
			_equipmentPreview = GetComponentsInChildren<EquipmentUIPreviewElement>(true);
		}

		/// <summary>
		/// An empty category list accepts every category.
		/// </summary>
		public bool AllowsItem(string category)
		{
			bool allowsItem = false;
			if (m_requiredCategories.Length > 0)
			{
				for (int i = 0; i < m_requiredCategories.Length; i++)
				{
					if (m_requiredCategories[i] == category)
					{
						allowsItem = true;
						break;
					}
				}
			}
			else
			{
				allowsItem = true;
			}
			return allowsItem;
		}

		protected virtual void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
		{
			piece.gameObject.SetActive(true);
			piece.CorrespondingHolder = holder;
			_categoryActivePiece = piece;
		}

		protected virtual void DisableActivePiece()
		{
			_categoryActivePiece.gameObject.SetActive(false);
			_categoryActivePiece.CorrespondingHolder = null;
		}
		
		/// <summary>
		/// For an allowed item, shows the child preview named like the item and hides the rest.
		/// Otherwise it hides the active piece only if that piece belongs to this holder. Returns
		/// whether this holder handled the change: it showed the item, or cleared an emptied slot.
		/// </summary>
		public bool TryConfigureEquipmentPreview(ItemHolder holder)
		{
			bool wasChanged = false;
			if (holder.HasItem && AllowsItem(holder.CurrentItem.ItemData.Category))
			{
				foreach (var piece in _equipmentPreview)
				{
					if (piece.ItemName == holder.CurrentItem.ItemData.Name)
					{
						EnableActivePiece(holder, piece);
					}
					else
					{
						piece.gameObject.SetActive(false);
					}
				}
				wasChanged = true;
			}
			else if ((_categoryActivePiece != null) && (_categoryActivePiece.CorrespondingHolder == holder))
			{
				DisableActivePiece();
				// An item this holder does not allow may still be shown by another one.
				wasChanged = !holder.HasItem;
			}
			return wasChanged;
		}
	}
}
