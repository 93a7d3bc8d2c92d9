using System.Collections.Generic;
using System.Linq;
using Velnotia.Localization;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop;
using Sirenix.OdinInspector;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Velnotia.UI
{
    public class InventoryUIController : AbstractUIController
    {
        private static readonly ILog Log;

#if UNITY_EDITOR
        [MenuItem("Window/Custom/Inventory %#r", false, 2)]
        public static void InventoryMenu()
        {
            I.Open();
        }

#endif

        static InventoryUIController()
        {
            Log = LogManager.GetLogger("InventoryUIController");
            Log.Color = Color.green;
        }

        [Space(10), Header("Inventory")]

        [SerializeField, Range(0, 15)]
        int _pocketSize;
        [SerializeField] Button _closeBtn;
        [SerializeField, Range(0, 15)] int _bagSize;
        [SerializeField] GameObject _bagStubView;
#pragma warning disable 0414 
        [SerializeField] InventoryBottomGroupUIController _bottomGroup;
#pragma warning restore 0414
        List<ItemHolder> _pocketItemHolders;
        List<ItemHolder> _bagItemHolders;

        Slot _selectedSlot;
        private Slot SelectedSlot {
            get {
                return _selectedSlot;
            }
            set {
                _selectedSlot = value;
                if (_selectedSlot != null) {
                    OnSelectedSlotChanged(_selectedSlot);
                }
            }
        }

        public static InventoryUIController I;

        public Message<Slot> Slot_Refreshed = new Message<Slot>();

        readonly List<ItemContainer> _containers = new List<ItemContainer>();

        public List<ItemContainer> ItemContainers {
            get {
                return _containers;
            }
        }

        public ItemContainer PocketContainer {
            get {
                var result = _containers.FirstOrDefault(x => x.Name.Equals("Pocket"));
                if (result == null) {
                    Log.Err("Can't find container <b>Pocket</b>");
                }
                return result;
            }
        }

        public ItemContainer BagContainer {
            get {
                var result = _containers.FirstOrDefault(x => x.Name.Equals("Bag"));
                if (result == null) {
                    Log.Err("Can't find container <b>Bag</b>");
                }
                return result;
            }
        }



        void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            SetUpContainers();
            I = this;
        }

        public void CloseBtnAction()
        {
            //Invoke only event with callbacks
            _closeBtn.onClick.Invoke();
        }

        public override void Open()
        {
            base.Open();
            Core.AppModel.AdController.ShowInterstitial(Core.Ads.AdTags.InventoryOpen);
        }

        public override void Close()
        {
            HiglightSlot(null);
            base.Close();
        }

        void Start()
        {
            RpgData.IsWearingBackPack.AddChangeListener(OnBagStateChanged);
            OnBagStateChanged();

            PocketContainer.Slot_PointerUp += InventorySlotPointerUp;
            BagContainer.Slot_PointerUp += InventorySlotPointerUp;


            Player.ConsumeItem.AddListener(OnItemConsumed);
        }

        #region public
        public bool CanAddItem(string itemName, int amount = 1)
        {
            return CanAddToCollection(itemName, amount, "Pocket")
            || (RpgData.IsWearingBackPack.Get() && CanAddToCollection(itemName, amount, "Bag"));
        }

        public bool AddItem(SavableItem item)
        {
            bool result = AddToPocket(item);
            if (!result && RpgData.IsWearingBackPack.Get())
            {
                result = AddToBag(item);
            }
            return result;
        }


        public void AddItem(string itemName, int amount, out int added)
        {
            var amountAdded = AddToPocket(itemName, amount);
            added = amountAdded;
            if (amountAdded >= amount)
            {
                return;
            }
            if (!RpgData.IsWearingBackPack.Get())
            {
                return;
            }
            amountAdded = AddToBag(itemName, amount - amountAdded);
            added += amountAdded;
        }

        public void RemoveItem(string itemName, int amount, out int removed)
        {
            var amountRemoved = RemoveFromPocket(itemName, amount);
            removed = amountRemoved;
            if (amountRemoved < amount)
            {
                removed += RemoveFromBag(itemName, amount - amountRemoved);
            }
        }

        public int GetItemCount(string name)
        {
            var result = PocketContainer.GetItemCount(name);
            if (RpgData.IsWearingBackPack.Get())
            {
                result += BagContainer.GetItemCount(name);
            }
            return result;
        }


        public bool IsEnoughResourcesToCraft(ItemData itemData)
        {
            foreach (RequiredItem required in itemData.Recipe.RequiredItems)
            {
                var itemCount = GetItemCount(required.Name);
                if (required.Amount > itemCount)
                {
                    //not enough
                    return false;
                }
            }
            return true;
        }
        #endregion
        public void SplitSelectedSlot()
        {
            var freeSlot = GetFreeSlot();
            if (freeSlot == null || SelectedSlot.CurrentItem.CurrentInStack <= 1)
            {
                return;
            }
            var originalItem = SelectedSlot.CurrentItem;

            int devidedStack = SelectedSlot.CurrentItem.CurrentInStack / 2;
            if (SelectedSlot.CurrentItem.CurrentInStack % 2 == 0)
            {
                SelectedSlot.CurrentItem.CurrentInStack = devidedStack;
            }
            else
            {
                SelectedSlot.CurrentItem.CurrentInStack = devidedStack + 1;
            }

            int remainder;
            freeSlot.TryAddItem(originalItem.ItemData, devidedStack, out remainder);
            SelectedSlot.Higlight(false);
            _bottomGroup.gameObject.SetActive(false);

        }
        public void DropSelectedSlot()
        {
            var strings = LocalizerUtils.GetTitleAndDesc("DropItem");

            NotificationWindowUIController.I.OpenOkCancel(strings.Title
                                                        , strings.Desc
                                                        , () => {
                                                            NotificationWindowUIController.I.CloseCurrentWindow();
                                                            if (SelectedSlot == null) {
                                                                return;
                                                            }

                                                            MonoSingleton<InventoryController>.Instance.Try_DropItem(SelectedSlot.CurrentItem, SelectedSlot);
                                                            SelectedSlot.Higlight(false);
                                                            _bottomGroup.gameObject.SetActive(false);
                                                        }
                                                        , () => {
                                                            NotificationWindowUIController.I.CloseCurrentWindow();
                                                        }
                                                        , Localizer.Localize("YesKey")
                                                        , Localizer.Localize("NoKey"));
        }

        public void RemoveSelectedSlot()
        {
            var strings = LocalizerUtils.GetTitleAndDesc("RemoveItem");

            NotificationWindowUIController.I.OpenOkCancel(strings.Title
                                                        , strings.Desc
                                                        , () => {
                                                            NotificationWindowUIController.I.CloseCurrentWindow();
                                                            if (SelectedSlot == null) {
                                                                return;
                                                            }

                                                            MonoSingleton<InventoryController>.Instance.TryRemoveItem(SelectedSlot.CurrentItem);
                                                            SelectedSlot.Higlight(false);
                                                            _bottomGroup.gameObject.SetActive(false);

                                                            if (SelectedSlot == CharacterUIController.I.MainTool.Slots[0]) {
                                                                CharacterUIController.I.UpdateMainTool(null, true);
                                                            }
                                                        }
                                                        , () => {
                                                            NotificationWindowUIController.I.CloseCurrentWindow();
                                                        }
                                                         , Localizer.Localize("YesKey")
                                                        , Localizer.Localize("NoKey"));
        }

        public void UseSelectedSlot()
        {
            if (SelectedSlot == null) {
                return;
            }
            var success = Player.ConsumeItem.Try(SelectedSlot);
            if (success) {
                SelectedSlot.Consume();
            }
        }

        public void BuildSelectedSlot()
        {
            if (SelectedSlot == null) {
                return;
            }
            var furniture = MonoSingleton<GameController>.Instance.BuildableDatabase.GetGameObject(SelectedSlot.CurrentItem.Name);
            WindowsUIConroller.I.OpenBuildable();
            BuildingPlanUIController.I.PrepareView(BuildingPlanUIController.Tab.Furniture, furniture);
            WindowsUIConroller.I.CloseInventory();
        }
        public void AddCloseListener(UnityEngine.Events.UnityAction callback)
        {
            _closeBtn.onClick.AddListener(callback);
        }

        public void RemoveCloseListener(UnityEngine.Events.UnityAction callback)
        {
            _closeBtn.onClick.RemoveListener(callback);
        }

        public void RemoveAllCloseListeners()
        {
            _closeBtn.onClick.RemoveAllListeners();
        }

        public bool TryRepopulateBagEquipment(ItemHolder newHolder)
        {
            var freePocketSlotCount = PocketContainer.ItemHolders.Count(x => newHolder != x && !x.HasItem);

            var occupiedBagCount = BagContainer.ItemHolders.Count(x => x.HasItem);

            if (occupiedBagCount > freePocketSlotCount)
            {
                return false;
            }

            for (int i = 0; i < BagContainer.ItemHolders.Count; i++)
            {
                if (BagContainer.ItemHolders[i].HasItem)
                {
                    for (int j = 0; j < PocketContainer.ItemHolders.Count; j++)
                    {
                        if (!PocketContainer.ItemHolders[j].HasItem && newHolder != PocketContainer.ItemHolders[j])
                        {
                            PocketContainer.ItemHolders[j].SetItem(BagContainer.ItemHolders[i].CurrentItem);
                            BagContainer.ItemHolders[i].SetItem(null);
                        }
                    }
                }
            }
            return true;
        }

        public List<string> GetAllPlacable()
        {
            var result = new List<string>();
            foreach (var item in PocketContainer.ItemHolders)
            {
                if (item.HasItem && item.CurrentItem.HasProperty("Is Placeable"))
                {
                    result.Add(item.CurrentItem.Name);
                }
            }
            foreach (var item in BagContainer.ItemHolders)
            {
                if (item.HasItem && item.CurrentItem.HasProperty("Is Placeable"))
                {
                    result.Add(item.CurrentItem.Name);
                }
            }
            return result;
        }

        #region event

        public void InventorySlotPointerUp(UnityEngine.EventSystems.PointerEventData data, Slot slot)
        {
            HiglightSlot(slot);
        }

        public void InventorySlotRefresh(Slot slot)
        {
            HiglightSlot(slot);
        }
        #endregion

        public void OnMoneyBtnAction()
        {
            ShopUIController.I.Open(ShopCategory.Money);
        }

        #region helpers

        bool AddToPocket(SavableItem item)
        {
            return AddToCollection(item, "Pocket");
        }

        int AddToPocket(string itemName, int amount)
        {
            return AddToCollection(itemName, amount, "Pocket");
        }


        int RemoveFromPocket(string itemName, int amount)
        {
            return RemoveFromCollection(itemName, amount, "Pocket");
        }

        bool AddToBag(SavableItem item)
        {
            return AddToCollection(item, "Bag");
        }

        int AddToBag(string itemName, int amount)
        {
            return AddToCollection(itemName, amount, "Bag");
        }

        int RemoveFromBag(string itemName, int amount)
        {
            return RemoveFromCollection(itemName, amount, "Bag");
        }

        private int AddToCollection(string itemName, int amount, string collection)
        {
            int added;
            MonoSingleton<InventoryController>.Instance.AddItemToCollection(itemName, amount, collection, out added);
            return added;
        }

        private int RemoveFromCollection(string itemName, int amount, string collection)
        {
            int removed;
            MonoSingleton<InventoryController>.Instance.RemoveItemFromCollection(itemName, amount, collection, out removed);
            return removed;
        }

        private bool AddToCollection(SavableItem item, string collection)
        {
            return MonoSingleton<InventoryController>.Instance.TryAddItem(item, collection);
        }
        private bool CanAddToCollection(string itemName, int amount, string collection)
        {
            return MonoSingleton<InventoryController>.Instance.CanAddItem(itemName, amount, collection);
        }
        #endregion

        void OnBagStateChanged()
        {
            bool isWearingBagpack = RpgData.IsWearingBackPack.Get();
            BagContainer.gameObject.SetActive(isWearingBagpack);
            _bagStubView.SetActive(!isWearingBagpack);
        }

        void HiglightSlot(Slot slot)
        {
            if (SelectedSlot != null)
            {
                SelectedSlot.Higlight(false);
            }
            SelectedSlot = slot;
            if (SelectedSlot != null && SelectedSlot.HasItem)
            {
                SelectedSlot.Higlight(true);
                _bottomGroup.gameObject.SetActive(true);
            }
            else
            {
                _bottomGroup.gameObject.SetActive(false);
            }
        }

        void OnItemConsumed(Slot slot)
        {
            if (slot.ItemHolder.CurrentItem.CurrentInStack == 0)
            {
                slot.ItemHolder.SetItem(null);
                slot.Higlight(false);
                _bottomGroup.gameObject.SetActive(false);
            }


            var behaviours = BagContainer.transform.parent.GetComponentsInChildren<MonoBehaviour>(true);
            for (int i = 0; i < behaviours.Length; i++)
            {
                Debug.Log(">>>: " + behaviours[i].GetType().Name + ", " + behaviours[i].name);
            }
        }


        void OnSelectedSlotChanged(Slot slot)
        {
            if (!slot.HasItem)
            {
                return;
            }

            _bottomGroup.OnItemSelected(slot);
        }

        void SetUpContainers()
        {
            GetComponentsInChildren(true, _containers);

            PocketContainer.Setup(InventoryUtils.CreateListOfHolders(_pocketSize));
            BagContainer.Setup(InventoryUtils.CreateListOfHolders(_bagSize));

            PocketContainer.Slot_Refreshed.AddListener(OnSlotRefreshed);
            BagContainer.Slot_Refreshed.AddListener(OnSlotRefreshed);

            var behaviours = BagContainer.transform.parent.GetComponentsInChildren<MonoBehaviour>(true);
            for (int i = 0; i < behaviours.Length; i++)
            {
                Debug.Log(">>>: " + behaviours[i].GetType().Name + ", " + behaviours[i].name);
            }

        }

        void OnSlotRefreshed(Slot slot)
        {
            Slot_Refreshed.Send(slot);
        }


        ItemHolder GetFreeSlot()
        {
            if (SelectedSlot.Parent == PocketContainer || SelectedSlot.Parent == BagContainer)
            {
                //search pocket and the bag
                if (PocketContainer.ItemHolders.Any(x => !x.HasItem))
                {
                    return PocketContainer.ItemHolders.FirstOrDefault(x => !x.HasItem);
                }
                else if (RpgData.IsWearingBackPack.Get() && BagContainer.ItemHolders.Any(x => !x.HasItem))
                {
                    return BagContainer.ItemHolders.FirstOrDefault(x => !x.HasItem);
                }
            }
            else
            {
                //search for the same container
                if (SelectedSlot.Parent.ItemHolders.Any(x => !x.HasItem))
                {
                    return SelectedSlot.Parent.ItemHolders.FirstOrDefault(x => !x.HasItem);
                }
            }
            return null;
        }
    }
}
