/*
 * A pack or reward slot that shows one item's icon, name and count, and drives its Animator
 * through win, lose and reset triggers. The win and lose calls return how long the caller should
 * wait.
 */
using Velnotia.Dto;
using UltimateSurvival;
using UnityEngine;

namespace Velnotia.UI.Shop.Pack
{
    public class PackSlot : RequiredItemSlot
    {
        public SimpleItemDto SimpleItemDto => _simpleItemDto;

        private SimpleItemDto _simpleItemDto;
        
        private Animator m_Animator;

        protected override void Awake()
        {
            base.Awake();
            
            m_Animator = GetComponent<Animator>();
        }

        public void Init(SimpleItemDto itemDto)
        {
            _simpleItemDto = itemDto;

            // The icon comes from the item database looked up by the DTO's item name.
            GameController.Instance.ItemDatabase.FindItemByName(itemDto.ItemName, out ItemData item);
            
            _image.sprite = item.Icon;
            _name = _simpleItemDto.ItemName;
            _text.text = itemDto.ItemCount.ToString();

            // Init on a slot that has never been active runs before Awake has fetched the
            // Animator, which is why Reset checks for null.
            Reset();
        }
        
        public float AnimateWin()
        {
            m_Animator.SetTrigger("Win");
            return 1f;
        }
        
        public float AnimateLose()
        {
            m_Animator.SetTrigger("Lose");
            return 0.5f;
        }

        public void Reset()
        {
            if (m_Animator != null)
            {
                m_Animator.SetTrigger("Reset");    
            }
        }
    }
}
