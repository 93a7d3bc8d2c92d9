/*
 * Item records from plainest to richest: a name and count, that plus a chance, and that plus float
 * property values; StartConfigDto lists plain records as the starting items.
 */
using System.Collections.Generic;
using UltimateSurvival;

namespace Velnotia.Dto
{
    public class SimpleItemDto
    {
        public string ItemName;
        public int ItemCount;

        /// <summary>
        /// Without this, the SavableItem constructor would leave no way to create an empty
        /// instance, as the object initializers below do.
        /// </summary>
        public SimpleItemDto()
        {
        }

        public SimpleItemDto(SavableItem item)
        {
            ItemName = item.Name;
            ItemCount = item.CurrentInStack;
        }
    }

    public class SimpleItemChanceDto : SimpleItemDto
    {
        public float Chance;
    }

    /// <summary>
    /// An item with the current values of its float properties (e.g. the fuel time left), kept as
    /// two parallel lists.
    /// </summary>
    public class ItemDto : SimpleItemDto
    {
        public List<string> propertyNames = new List<string>();
        public List<float> propertyValues = new List<float>();

        public static ItemDto CreateFromItemHolder(ItemHolder holder)
        {
            var item = holder.CurrentItem;
            var dto = new ItemDto { ItemName = item.Name, ItemCount = item.CurrentInStack };
            foreach (var property in item.ItemData.PropertyValues)
            {
                // Only float properties are copied; properties of other types are dropped.
                if (property.Type == ItemProperty.Type.Float)
                {
                    dto.propertyNames.Add(property.Name);
                    dto.propertyValues.Add(item.GetPropertyValue(property.Name).Float.Current);
                }
            }
            return dto;
        }

        public float GetPropertyValueByName(string name)
        {
            // The two lists stay aligned by index, so names ["Fuel"] and values [12.5] give 12.5
            // for Fuel; an unknown name makes IndexOf return -1 and the indexer throw.
            return propertyValues[propertyNames.IndexOf(name)];
        }
    }

    public class FloatPropertyItemDto : ItemDto
    {
    }

    public class StartConfigDto
    {
        public List<SimpleItemDto> StartItems;
    }
}
