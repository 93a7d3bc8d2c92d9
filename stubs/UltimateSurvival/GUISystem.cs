// Stand-in for the Ultimate Survival asset's GUI system (GUIController, ItemContainer, Slot).
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
	public class GUIController : MonoSingleton<GUIController>
	{
		public PlayerEventHandler Player { get { return GameController.LocalPlayer; } }

		public Canvas Canvas { get { return GetComponentInParent<Canvas>(); } }

		public ItemContainer GetContainer(string name)
		{
			return Array.Find(GetComponentsInChildren<ItemContainer>(true), x => x.Name == name);
		}
	}

	// Shows a list of item holders as slots and passes the slots' pointer and drag events on.
	public class ItemContainer : MonoBehaviour
	{
		public List<string> RequiredCategories = new List<string>();

		public Action<PointerEventData, Slot> Slot_PointerDown;
		public Action<PointerEventData, Slot> Slot_PointerUp;
		public Action<PointerEventData, Slot, ItemContainer> Slot_BeginDrag;
		public Action<PointerEventData, Slot, ItemContainer> Slot_EndDrag;
		public Message<Slot> Slot_Refreshed = new Message<Slot>();

		public string Name { get { return name; } }

		public List<ItemHolder> ItemHolders { get; private set; } = new List<ItemHolder>();

		public List<Slot> Slots { get; } = new List<Slot>();

		public void Setup(ItemHolder holder)
		{
			Setup(new List<ItemHolder> { holder });
		}

		public void Setup(List<ItemHolder> holders)
		{
			ItemHolders = holders;
			while (Slots.Count > holders.Count)
			{
				Destroy(Slots[Slots.Count - 1].gameObject);
				Slots.RemoveAt(Slots.Count - 1);
			}
			for (int i = 0; i < holders.Count; i++)
			{
				if (i == Slots.Count)
				{
					var go = new GameObject("Slot", typeof(RectTransform));
					go.transform.SetParent(transform, false);
					Slots.Add(go.AddComponent<Slot>());
				}
				Slots[i].Init(this, holders[i]);
			}
		}

		public int GetItemCount(string name)
		{
			return CollectionUtils.GetItemCount(name, ItemHolders);
		}
	}

	public class Slot : MonoBehaviour
	{
		public static Action<RectTransform, PointerEventData, SavableItem> OnPointerDownAction;

		static Slot s_Dragged;

		[SerializeField] Image m_Icon;
		[SerializeField] TextMeshProUGUI m_Stack;
		[SerializeField] GameObject m_Highlight;
		[SerializeField] GameObject m_Hint;

		ConstructableSlotInfo m_Required;

		public ReorderableList<string> RequiredProperties = new ReorderableList<string>();

		// Sent when an item is dropped onto this slot.
		public Message<Slot> SlotUnderDragged = new Message<Slot>();

		public ItemContainer Parent { get; private set; }

		public ItemHolder ItemHolder { get; private set; }

		public SavableItem CurrentItem { get { return ItemHolder.CurrentItem; } }

		public bool HasItem { get { return ItemHolder.HasItem; } }

		public void Init(ItemContainer parent, ItemHolder holder)
		{
			if (!m_Icon)
			{
				m_Icon = NewChild("Icon").AddComponent<Image>();
				m_Stack = NewChild("Stack").AddComponent<TextMeshProUGUI>();
				m_Highlight = NewChild("Highlight");
				m_Hint = NewChild("Hint");
				m_Highlight.SetActive(false);
				m_Hint.SetActive(false);
			}
			if (ItemHolder != null)
				ItemHolder.Updated.RemoveListener(On_HolderUpdated);
			Parent = parent;
			ItemHolder = holder;
			m_Required = null;
			holder.Updated.AddListener(On_HolderUpdated);
			Refresh();
		}

		public bool AllowsItem(SavableItem item)
		{
			return (m_Required == null || item.Name == m_Required.Name)
				&& (Parent.RequiredCategories.Count == 0 || Parent.RequiredCategories.Contains(item.ItemData.Category))
				&& RequiredProperties.List.TrueForAll(item.HasProperty);
		}

		public void Higlight(bool on) { m_Highlight.SetActive(on); }

		public void Hint(bool on) { m_Hint.SetActive(on); }

		// Shows the stack left after the item was consumed.
		public void Consume() { Refresh(); }

		// Makes this a construction slot: it takes only the required item and shows held/needed.
		public void UpdateConstructable(ConstructableSlotInfo info)
		{
			m_Required = info;
			Refresh();
		}

		/// <summary>
		/// Slot declares none of Unity's pointer, drag or drop handler interfaces, so the
		/// EventSystem never calls these methods here; they run only when other code calls them
		/// directly.
		/// </summary>
		public void OnPointerDown(PointerEventData data)
		{
			Parent.Slot_PointerDown?.Invoke(data, this);
			OnPointerDownAction?.Invoke(GetComponent<RectTransform>(), data, CurrentItem);
		}

		// A null item tells the listeners (the item inspector) that the press is over.
		public void OnPointerUp(PointerEventData data)
		{
			Parent.Slot_PointerUp?.Invoke(data, this);
			OnPointerDownAction?.Invoke(GetComponent<RectTransform>(), data, null);
		}

		public void OnBeginDrag(PointerEventData data)
		{
			s_Dragged = this;
			Parent.Slot_BeginDrag?.Invoke(data, this, Parent);
		}

		public void OnEndDrag(PointerEventData data)
		{
			Parent.Slot_EndDrag?.Invoke(data, this, Parent);
			s_Dragged = null;
		}

		// The dragged item stacks onto the same item here, or swaps places with what is here.
		public void OnDrop(PointerEventData data)
		{
			var from = s_Dragged;
			if (from == null || from == this || !from.HasItem || !AllowsItem(from.CurrentItem) || (HasItem && !from.AllowsItem(CurrentItem)))
				return;
			if (HasItem && CurrentItem.Name == from.CurrentItem.Name)
			{
				ItemHolder.TryAddItem(CurrentItem.ItemData, from.CurrentItem.CurrentInStack, out int added);
				if (added > 0)
					from.ItemHolder.RemoveFromStack(added);
			}
			else
			{
				var item = CurrentItem;
				ItemHolder.SetItem(from.CurrentItem);
				from.ItemHolder.SetItem(item);
			}
			Parent.Slot_Refreshed.Send(this);
			SlotUnderDragged.Send(this);
		}

		void On_HolderUpdated(ItemHolder holder) { Refresh(); }

		void Refresh()
		{
			int count = HasItem ? CurrentItem.CurrentInStack : 0;
			m_Icon.sprite = HasItem ? CurrentItem.ItemData.Icon : null;
			m_Icon.enabled = HasItem;
			m_Stack.text = m_Required != null ? count + "/" + m_Required.Amount : count > 1 ? count.ToString() : string.Empty;
		}

		GameObject NewChild(string childName)
		{
			var go = new GameObject(childName);
			go.transform.SetParent(transform, false);
			return go;
		}
	}
}
