using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Velnotia.Core;
using Velnotia.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityLogger;
using UTween = DG.Tweening;
using Velnotia.UI.Notification;
using Velnotia.Storage;

namespace Velnotia.UI {
    public class CharacterUIController : AbstractUIController {

        private static readonly ILog Log = LogManager.GetLogger($"{nameof(CharacterUIController)}");

        static CharacterUIController() {
            Log.Color = Color.magenta;
        }

        public static CharacterUIController I;

        [SerializeField]
        private CharacterModelUIHolder _character = null;

        private readonly List<ItemContainer> _containers = new List<ItemContainer>();
        private readonly List<ItemHolder> _clothHolders = new List<ItemHolder>();
        private readonly List<ItemHolder> _toolsHolders = new List<ItemHolder>();

        private void Awake() {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
            ConfigureCharacter();
            InitHolders();
        }

        private IEnumerator Start() {
            //attach action to slots for changing main weapon and tool
            MainTool.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;
            SecondTool.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;
            Pocket.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;

            MainTool.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            SecondTool.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            Pocket.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            yield break;
        }


        public override void Open() {
            base.Open();
            _character.gameObject.SetActive(true);
        }

        public override void Close() {
            base.Close();
            _character.gameObject.SetActive(false);
        }

        public void OnChangePlayerName() {
            if (RpgData.NextTimeChangeName > DateTime.UtcNow) {

                string title = Localizer.Localize("ChangeNickNameTitleKey");
                string desc = Localizer.Localize("ChangeNickNameRestrictionKey");

                var timeDiff = RpgData.NextTimeChangeName - DateTime.UtcNow;
                desc = string.Format(desc, timeDiff.Days);

                NotificationWindowUIController.I.OpenOk(
                    title,
                    desc,
                    () => {
                        NotificationWindowUIController.I.CloseCurrentWindow();
                    },
                    null);
                return;

            } else {
                var titleDescr = LocalizerUtils.GetTitleAndDesc("ChangeNickName");
                NotificationWindowUIController.I.OpenTextInput(
                    titleDescr.Title,
                    titleDescr.Desc,
                    RpgData.Name.Get(),
                    15,
                    (newName) => {
                        if (!string.IsNullOrEmpty(newName) && !newName.Equals(RpgData.Name.Get())) {
                            RpgData.Name.Set(newName);
                            RpgData.NextTimeChangeName = DateTime.UtcNow + TimeSpan.FromDays(30);
                        }
                        NotificationWindowUIController.I.CloseCurrentWindow();
                    },
                    () => {
                        NotificationWindowUIController.I.CloseCurrentWindow();
                    },
                    null,
                    null);
            }
        }

        public void SubscribeForInventorySlots() {
            InventoryUIController.I.ItemContainers.ForEach(x => {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });

            _containers.ForEach(x => {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });
        }
        public void UnsubscribeForInventorySlots() {
            InventoryUIController.I.ItemContainers.ForEach(x => {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });
            _containers.ForEach(x => {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });
        }

        public ItemContainer GetContainerByName(string name) {
            return _containers.FirstOrDefault(x => x.Name.Equals(name));
        }

        //for main tool (change equipped item)
        public bool UpdateMainTool(SavableItem tool, bool updateUI = true) {
            bool added = Player.ChangeEquippedItem.Try(tool, true);
            if (updateUI) {
                MainTool.ItemHolders[0].SetItem(
                    (tool == null || tool.Name == "BuildingPlan" || tool.Name == "BareHands") ? null : tool
                );
            }
            return added;
        }

        public ItemContainer Head {
            get {
                var head = _containers.FirstOrDefault(x => x.Name.Equals("Head Equipment"));
                if (head == null) {
                    Log.Err("Can't find container <b>Head Equipment</b>");
                }
                return head;
            }
        }
        public ItemContainer Torso {
            get {
                var torso = _containers.FirstOrDefault(x => x.Name.Equals("Torso Equipment"));
                if (torso == null) {
                    Log.Err("Can't find container <b>Torso Equipment</b>");
                }
                return torso;
            }
        }
        public ItemContainer Legs {
            get {
                var legs = _containers.FirstOrDefault(x => x.Name.Equals("Legs Equipment"));
                if (legs == null) {
                    Log.Err("Can't find container <b>Legs Equipment</b>");
                }
                return legs;
            }
        }
        public ItemContainer Feet {
            get {
                var feet = _containers.FirstOrDefault(x => x.Name.Equals("Feet Equipment"));
                if (feet == null) {
                    Log.Err("Can't find container <b>Feet Equipment</b>");
                }
                return feet;
            }
        }

        public ItemContainer MainTool {
            get {
                var mainTool = _containers.FirstOrDefault(x => x.Name.Equals("Main Tool"));
                if (mainTool == null) {
                    Log.Err("Can't find container <b>Main Tool</b>");
                }
                return mainTool;
            }
        }
        public ItemContainer SecondTool {
            get {
                var secondTool = _containers.FirstOrDefault(x => x.Name.Equals("Second Tool"));
                if (secondTool == null) {
                    Log.Err("Can't find container <b>Second Tool</b>");
                }
                return secondTool;
            }
        }
        public ItemContainer Bag {
            get {
                var bag = _containers.FirstOrDefault(x => x.Name.Equals("Bag Tool"));
                if (bag == null) {
                    Log.Err("Can't find container <b>Bag Tool</b>");
                }
                return bag;
            }
        }
        public ItemContainer Pocket {
            get {
                var pocket = _containers.FirstOrDefault(x => x.Name.Equals("Pocket Tool"));
                if (pocket == null) {
                    Log.Err("Can't find container <b>Pocket Tool</b>");
                }
                return pocket;
            }
        }

        public List<ItemHolder> ClothHolders {
            get {
                return _clothHolders;
            }
        }
        public List<ItemHolder> ToolsHolders {
            get {
                return _toolsHolders;
            }
        }

        private void InitHolders() {
            GetComponentsInChildren(true, _containers);

            // init cloth
            var headHolder = InventoryUtils.CreateListOfHolders(1);
            var torsoHolder = InventoryUtils.CreateListOfHolders(1);
            var legsHolder = InventoryUtils.CreateListOfHolders(1);
            var feetHolder = InventoryUtils.CreateListOfHolders(1);

            // save pointers to container
            _clothHolders.AddRange(headHolder);
            _clothHolders.AddRange(torsoHolder);
            _clothHolders.AddRange(legsHolder);
            _clothHolders.AddRange(feetHolder);

            // setup slots
            Head.Setup(headHolder);
            Torso.Setup(torsoHolder);
            Legs.Setup(legsHolder);
            Feet.Setup(feetHolder);

            //create 4 list of holders .
            var mainToolHolder = InventoryUtils.CreateListOfHolders(1);
            var secondToolHolder = InventoryUtils.CreateListOfHolders(1);
            var bagHolder = InventoryUtils.CreateListOfHolders(1);
            var pocketHolder = InventoryUtils.CreateListOfHolders(1);

            // save pointers to container
            _toolsHolders.AddRange(mainToolHolder);
            _toolsHolders.AddRange(secondToolHolder);
            _toolsHolders.AddRange(bagHolder);
            _toolsHolders.AddRange(pocketHolder);

            // setup slots
            MainTool.Setup(mainToolHolder);
            SecondTool.Setup(secondToolHolder);
            Bag.Setup(bagHolder);
            Pocket.Setup(pocketHolder);

            // add listener
            MainTool.Slots[0].SlotUnderDragged.AddListener((Slot slot) => {
                UpdateMainTool(slot.CurrentItem, false);
            });
        }

        private void ConfigureCharacter() {
            var prefabPath = RpgData.IsPlayerMale ? $"MenuModels/PlayerModelMale" : $"MenuModels/PlayerModelFemale";
            GameObject prefab = AppModel.ResourceManager.Load<GameObject>(prefabPath, false);
            var playerModel = Instantiate(prefab);
            _character.Init(playerModel);
        }

        /*#################################
         #          Drag and drop
        ####################################*/
        private SavableItem _selectedItem;

        private void OnPointerDown(PointerEventData data, Slot slot) {
            _selectedItem = slot.CurrentItem;
        }

        private void OnBeginDrag(PointerEventData data, Slot slot, ItemContainer collection) {
            for (int i = 0; i < _containers.Count; i++) {
                for (int j = 0; j < _containers[i].Slots.Count; j++) {
                    if (_selectedItem != null) {
                        _containers[i].Slots[j].Hint(_containers[i].Slots[j].AllowsItem(_selectedItem));
                    }
                }
            }
        }

        private void OnEndDrag(PointerEventData data, Slot slot, ItemContainer collection) {
            for (int i = 0; i < _containers.Count; i++) {
                for (int j = 0; j < _containers[i].Slots.Count; j++) {
                    _containers[i].Slots[j].Hint(false);
                }
            }
        }

    }
}
