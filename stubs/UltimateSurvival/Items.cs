// Stand-in for the Ultimate Survival asset's item model (properties, item data, instances, holders, database).
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;
using Velnotia.UI;

namespace UltimateSurvival
{
	public static class ItemProperty
	{
		public enum Type { Bool, Int, Float, RandomInt, String, Sound }

		public struct Int
		{
			public int Current;
			public int Default;
		}

		public struct Float
		{
			public float Current;
			public float Default;

			public float Ratio { get { return Current / Default; } }
		}

		public struct RandomInt
		{
			public int Min;
			public int Max;

			public int RandomValue { get { return UnityEngine.Random.Range(Min, Max + 1); } }
		}

		// A named property; the database writes its value as a string, parsed by Type on first use.
		public class Value
		{
			public string Name;
			public Type Type;
			[SerializeField, JsonProperty("Value")] string m_Raw;

			bool m_Parsed;
			Int m_Int;
			Float m_Float;
			RandomInt m_RandomInt;
			AudioClip m_Sound;

			public Int Int { get { Parse(); return m_Int; } }
			public Float Float { get { Parse(); return m_Float; } }
			public RandomInt RandomInt { get { Parse(); return m_RandomInt; } }
			public string String { get { return m_Raw; } }
			public AudioClip Sound { get { Parse(); return m_Sound; } }

			public void SetValue(Type type, object value)
			{
				Parse();
				switch (type)
				{
					case Type.Int: m_Int = (Int)value; break;
					case Type.Float: m_Float = (Float)value; break;
					case Type.RandomInt: m_RandomInt = (RandomInt)value; break;
					case Type.String: m_Raw = (string)value; break;
					case Type.Sound: m_Sound = (AudioClip)value; break;
				}
			}

			public Value GetClone() { return (Value)MemberwiseClone(); }

			void Parse()
			{
				if (m_Parsed)
					return;
				m_Parsed = true;
				switch (Type)
				{
					case Type.Int:
						int i = int.Parse(m_Raw, CultureInfo.InvariantCulture);
						m_Int = new Int { Current = i, Default = i };
						break;
					case Type.Float:
						float f = float.Parse(m_Raw, CultureInfo.InvariantCulture);
						m_Float = new Float { Current = f, Default = f };
						break;
					case Type.RandomInt:
						var range = m_Raw.Split(',');
						m_RandomInt.Min = int.Parse(range[0], CultureInfo.InvariantCulture);
						m_RandomInt.Max = int.Parse(range[range.Length - 1], CultureInfo.InvariantCulture);
						break;
					case Type.Sound: m_Sound = Resources.Load<AudioClip>(m_Raw); break;
				}
			}
		}
	}

	public class RequiredItem
	{
		public string Name;
		public int Amount = 1;
	}

	public class Recipe
	{
		public float Duration;
		public RequiredItem[] RequiredItems = new RequiredItem[0];
	}

	public class ItemData
	{
		public int Id;
		public string Name;
		public Sprite Icon;
		public int StackSize = 1;
		public string Category;
		public List<ItemProperty.Value> PropertyValues = new List<ItemProperty.Value>();
		// Crafted by the player from Recipe; made at a workstation from MadableRecipe.
		public Recipe Recipe;
		public Recipe MadableRecipe;

		public bool IsCraftable { get { return Recipe != null && Recipe.RequiredItems.Length > 0; } }
		public bool IsMadable { get { return MadableRecipe != null && MadableRecipe.RequiredItems.Length > 0; } }
	}

	public class ItemCategory
	{
		public string Name;
		public List<ItemData> Items = new List<ItemData>();
	}

	public class SavableItem
	{
		public ItemData ItemData { get; private set; }
		public int CurrentInStack { get; set; }
		public List<ItemProperty.Value> CurrentPropertyValues { get; private set; }

		public string Name { get { return ItemData.Name; } }

		public SavableItem(ItemData data, int currentInStack = 1, List<ItemProperty.Value> customPropertyValues = null)
		{
			ItemData = data;
			CurrentInStack = currentInStack;
			CurrentPropertyValues = (customPropertyValues ?? data.PropertyValues).ConvertAll(x => x.GetClone());
		}

		public bool HasProperty(string name)
		{
			return GetPropertyValue(name) != null;
		}

		public ItemProperty.Value GetPropertyValue(string name)
		{
			return CurrentPropertyValues.Find(x => x.Name == name);
		}

		public static implicit operator bool(SavableItem item)
		{
			return item != null;
		}
	}

	public class ItemHolder
	{
		public Message<ItemHolder> Updated = new Message<ItemHolder>();

		public SavableItem CurrentItem { get; private set; }

		public bool HasItem { get { return CurrentItem != null; } }

		public void SetItem(SavableItem item)
		{
			CurrentItem = item;
			Updated.Send(this);
		}

		// Starts a stack when empty, else tops up a stack of the same item to its stack size.
		public bool TryAddItem(ItemData itemData, int amount, out int added, List<ItemProperty.Value> customPropertyValues = null)
		{
			added = 0;
			if (!HasItem)
			{
				added = Mathf.Min(amount, itemData.StackSize);
				if (added > 0)
					SetItem(new SavableItem(itemData, added, customPropertyValues));
			}
			else if (CurrentItem.Name == itemData.Name)
			{
				added = Mathf.Min(amount, itemData.StackSize - CurrentItem.CurrentInStack);
				if (added > 0)
				{
					CurrentItem.CurrentInStack += added;
					Updated.Send(this);
				}
			}
			return added > 0;
		}

		public void RemoveFromStack(int amount)
		{
			CurrentItem.CurrentInStack -= Mathf.Min(amount, CurrentItem.CurrentInStack);
			if (CurrentItem.CurrentInStack == 0)
				SetItem(null);
			else
				Updated.Send(this);
		}
	}

	// The item database asset, read from JSON: categories, each with its items.
	public partial class Database : ScriptableObject
	{
		public List<ItemCategory> Categories = new List<ItemCategory>();

		List<ItemData> m_Items;

		List<ItemData> Items
		{
			get
			{
				if (m_Items == null)
				{
					m_Items = new List<ItemData>();
					foreach (var category in Categories)
					{
						foreach (var item in category.Items)
						{
							item.Category = category.Name;
							m_Items.Add(item);
						}
					}
				}
				return m_Items;
			}
		}

		public bool FindItemByName(string name, out ItemData itemData)
		{
			itemData = Items.Find(x => x.Name == name);
			return itemData != null;
		}

		public bool FindItemById(int id, out ItemData itemData)
		{
			itemData = Items.Find(x => x.Id == id);
			return itemData != null;
		}

		// Recipes of a workstation: each input whose property named after the station names the product.
		public List<RecipeItem> GetInputElements(string workstationName)
		{
			var result = new List<RecipeItem>();
			foreach (var input in Items)
			{
				var property = input.PropertyValues.Find(x => x.Name == workstationName);
				if (property != null && FindItemByName(property.String, out ItemData output) && output.IsMadable)
					result.Add(new RecipeItem(input.Name, output.Name, input.Icon, output.Icon, output.MadableRecipe.RequiredItems[0].Amount));
			}
			return result;
		}
	}

	public class ItemDatabase : Database
	{
	}

	public static class CollectionUtils
	{
		public static int AddItem(ItemData itemData, int amount, ItemHolder holder, List<ItemProperty.Value> customPropertyValues)
		{
			return AddItem(itemData, amount, new List<ItemHolder> { holder }, customPropertyValues);
		}

		// Fills stacks of the same item first, then empty holders; returns how many went in.
		public static int AddItem(ItemData itemData, int amount, List<ItemHolder> holders, List<ItemProperty.Value> customPropertyValues = null)
		{
			int left = amount;
			foreach (var holder in holders)
			{
				if (left > 0 && holder.HasItem && holder.TryAddItem(itemData, left, out int added, customPropertyValues))
					left -= added;
			}
			foreach (var holder in holders)
			{
				if (left > 0 && !holder.HasItem && holder.TryAddItem(itemData, left, out int added, customPropertyValues))
					left -= added;
			}
			return amount - left;
		}

		public static int RemoveItem(string name, int amount, List<ItemHolder> holders)
		{
			int left = amount;
			foreach (var holder in holders)
			{
				if (left > 0 && holder.HasItem && holder.CurrentItem.Name == name)
				{
					int removed = Mathf.Min(left, holder.CurrentItem.CurrentInStack);
					holder.RemoveFromStack(removed);
					left -= removed;
				}
			}
			return amount - left;
		}

		public static int GetItemCount(string name, List<ItemHolder> holders)
		{
			int count = 0;
			foreach (var holder in holders)
			{
				if (holder.HasItem && holder.CurrentItem.Name == name)
					count += holder.CurrentItem.CurrentInStack;
			}
			return count;
		}

		// Free room for an item: empty holders take a full stack, same-item stacks their remainder.
		public static int GetRoomFor(ItemData itemData, List<ItemHolder> holders)
		{
			int room = 0;
			foreach (var holder in holders)
			{
				if (!holder.HasItem)
					room += itemData.StackSize;
				else if (holder.CurrentItem.Name == itemData.Name)
					room += itemData.StackSize - holder.CurrentItem.CurrentInStack;
			}
			return room;
		}
	}

	public static class InventoryUtils
	{
		public static List<ItemHolder> CreateListOfHolders(int count)
		{
			var holders = new List<ItemHolder>();
			for (int i = 0; i < count; i++)
				holders.Add(new ItemHolder());
			return holders;
		}
	}
}
