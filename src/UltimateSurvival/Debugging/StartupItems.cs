/*
 * Defines an inspector-editable, reorderable list of item names with counts, and walks that list
 * when the component starts.
 */
using System;
using UnityEngine;


namespace UltimateSurvival.Debugging
{
    public class StartupItems : MonoBehaviour
    {
        [Serializable]
        public class ItemToAdd
        {
            [SerializeField] string m_Name;
            /// <summary>
            /// Each entry defaults to a count of one, and the Clamp attribute bounds it between 1
            /// and 9999.
            /// </summary>
            [SerializeField] [Clamp(1, 9999)] int m_Count = 1;


            public string Name { get { return m_Name; } }
            public int Count { get { return m_Count; } }
        }


        [SerializeField] [Reorderable] ReorderableItemToAddList m_InventoryItems;


        private void Start()
        {
            foreach (var item in m_InventoryItems)
            {
            }
        }
    }
}
