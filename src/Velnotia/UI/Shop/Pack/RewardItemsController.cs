/*
 * Shows won items in a fixed pool of child slots. Items fill the slots round-robin, and Close
 * hides them all and restarts the count.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Dto;
using UnityEngine;

namespace Velnotia.UI.Shop.Pack
{
    public class RewardItemsController : MonoBehaviour
    {
        private List<PackSlot> _slots = null;

        private int _counter = 0;
        
        private void Start()
        {
            // Slots are collected in Start, including inactive ones, so Show and Close need Start
            // to have run first.
            _slots = GetComponentsInChildren<PackSlot>(true).ToList();
        }

        public void Show(SimpleItemDto itemDto)
        {
            if (itemDto == null)
            {
                return;
            }
            
            // The modulo wraps around: with 4 slots, the fifth item overwrites the first slot.
            PackSlot slot = _slots[_counter % _slots.Count];
            slot.Init(itemDto);
            slot.gameObject.SetActive(true);

            _counter++;
        }

        public void Close()
        {
            _counter = 0;

            foreach (PackSlot packSlot in _slots)
            {
                packSlot.gameObject.SetActive(false);
            }
        }
    }
}
