/*
 * Runs a one-slot workstation that turns stacks of an input item into a product item, one product
 * per recipe duration, and catches up on work done while the game was closed. An input whose item
 * carries a property named by m_WorkstationName selects the product and its recipe, then starts
 * the Processing activity. A coroutine then advances _elapsedTime in fixed steps until
 * ProcessingFinished moves one product into OutputHolder, takes the recipe amount from InputHolder
 * and chains the next run while input remains. GetStorageData saves both slots, the elapsed time
 * and a UTC tick stamp. RestoreData must hand that data back before Start, which simulates the
 * time away.
 */
using Velnotia.Dto;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace UltimateSurvival
{
    public class OneItemInteractable : ProgressInteractableObject, IInventoryTrigger, Velnotia.SaveStateSystem.IRestorableItem<OneItemDto>
    {
        /// <summary>
        /// Step of the processing coroutine in seconds; each wait adds exactly this much to
        /// _elapsedTime, so a 5 second recipe takes 100 steps.
        /// </summary>
        private const float UPDATE_INTERVAL = 0.05f;
        /// <summary>
        /// Name of the item property that links an input item to its product: the property's String
        /// value is the product's item name, looked up in the item database.
        /// </summary>
        [SerializeField] private string m_WorkstationName;

        public string WorkstationName => m_WorkstationName;
        /// <summary>
        /// Objects switched on while processing runs and off when it stops.
        /// </summary>
        [SerializeField] List<GameObject> _proccessingObjects = new List<GameObject>();

        public Activity Processing = new Activity();
        public Message ProcessingFinished = new Message();

        public ItemHolder InputHolder { get; private set; }
        public ItemHolder OutputHolder { get; private set; }

        /// <summary>
        /// Recipe of the current product, set when a valid input arrives; its duration drives
        /// C_Process and its first required amount is consumed per product.
        /// </summary>
        private Recipe Recipe { get; set; }
        /// <summary>
        /// Created once in Start and reused for every coroutine step.
        /// </summary>
        private WaitForSeconds m_UpdateInterval;
        /// <summary>
        /// Set by RestoreData; Start only uses it if it was set before Start ran.
        /// </summary>
        private OneItemDto _restoreData;
        /// <summary>
        /// Seconds spent on the current product; saved and restored so an interrupted product
        /// resumes partway, and reset to zero on stop and after each product.
        /// </summary>
        private float _elapsedTime;
        private ItemData _resultItemData;

        protected override void Start()
        {
            base.Start();

            InputHolder = new ItemHolder();
            OutputHolder = new ItemHolder();

            InputHolder.Updated.AddListener(On_InputHolderUpdated);
            OutputHolder.Updated.AddListener(On_OutputHolderUpdated);

            Processing.AddStartTryer(TryStart_Processing);
            Processing.AddStartListener(OnStart_Processing);
            Processing.AddStopListener(OnStop_Processing);
            ProcessingFinished.AddListener(On_ProcessingFinished);

            m_UpdateInterval = new WaitForSeconds(UPDATE_INTERVAL);

            // The catch-up works on the saved input DTO and then fills both holders from the
            // result.
            if (_restoreData != null)
            {

                if (_restoreData.OutputItem != null)
                {
                    // Sets the product from the output item. When input is present, the
                    // CalculateTime call below replaces it with the product of the input.
                    MonoSingleton<InventoryController>.Instance.Database.FindItemByName(_restoreData.OutputItem.ItemName, out _resultItemData);
                }

                if (_restoreData.InputItem != null)
                {
                    // The catch-up runs for the shortest of three limits: time to use up the
                    // input, time until the output stack is full, and real seconds since the save.
                    float simulationTime = CalculateTime(_restoreData.InputItem, _restoreData.elapsedTime, out _resultItemData);

                    float outputSimulationTime = CalculateOutputTime(_restoreData.elapsedTime);
                    float secondsAway = (DateTime.UtcNow.Ticks - _restoreData.BackupTime) / TimeSpan.TicksPerSecond;
                    float finalSimulationTime = Math.Min(simulationTime, Math.Min(outputSimulationTime, secondsAway));

                    // UpdateItemDtoCount rewrites the DTO count in place, so the count is read
                    // first and the difference gives the input items consumed during the catch-up.
                    int inputCount = _restoreData.InputItem.ItemCount;
                    UpdateItemDtoCount(_restoreData.InputItem, simulationTime, finalSimulationTime);

                    int countDiff = inputCount - _restoreData.InputItem.ItemCount;

                    int startOutputCount = _restoreData.OutputItem != null ? _restoreData.OutputItem.ItemCount : 0;
                    // Consumed input turns into products at the recipe amount each; 6 consumed
                    // with amount 2 adds 3 to the saved output count.
                    int finalOutputCount = startOutputCount + countDiff / _resultItemData.MadableRecipe.RequiredItems[0].Amount;

                    // The output is rebuilt from the product and the new total rather than from
                    // the saved output slot.
                    CollectionUtils.AddItem(_resultItemData, finalOutputCount, OutputHolder, null);

                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                }
                else
                {
                    // No input means nothing could have been processed, so both slots come back as
                    // saved.
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.OutputItem, OutputHolder);
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                }
            }
        }

        /// <summary>
        /// Returns the seconds needed to turn the whole input into products and sets resItemData to
        /// the product; it returns 0 with null when the item or a madable product is not found.
        /// Single throws unless exactly one property has the workstation name. Integer division
        /// drops input below the recipe amount: with 7 items, amount 2, duration 5 and elapsed 1,
        /// this gives 3 products and (3 - 1) * 5 + 5 - 1 = 14.
        /// </summary>
        private float CalculateTime(ItemDto itemDto, float elapsedTime, out ItemData resItemData)
        {
            float time = 0;
            resItemData = null;
            ItemData item;
            if (itemDto != null && MonoSingleton<InventoryController>.Instance.Database.FindItemByName(itemDto.ItemName, out item))
            {
                var itemValue = item.PropertyValues.Single((x) => x.Name == m_WorkstationName);

                if (itemValue != null &&
                    MonoSingleton<InventoryController>.Instance.Database.FindItemByName(itemValue.String, out ItemData workstationData) && workstationData.IsMadable)
                {
                    resItemData = workstationData;
                    time = ((itemDto.ItemCount / workstationData.MadableRecipe.RequiredItems[0].Amount - 1) * workstationData.MadableRecipe.Duration) + workstationData.MadableRecipe.Duration - elapsedTime;
                }
            }

            return time;
        }

        /// <summary>
        /// Reads _resultItemData and _restoreData, so it is only meaningful during the restore in
        /// Start.
        /// </summary>
        private float CalculateOutputTime(float elapsedTime)
        {
            int room = _resultItemData.StackSize - (_restoreData.OutputItem != null ? _restoreData.OutputItem.ItemCount : 0);

            // Same shape as CalculateTime, one duration per product. With room 5, duration 5 and
            // elapsed 1 this gives 4 * 5 + 5 - 1 = 24; a full stack gives 0.
            return Math.Max(0f, ((room - 1) * _resultItemData.MadableRecipe.Duration) + _resultItemData.MadableRecipe.Duration - elapsedTime);
        }

        /// <summary>
        /// Sets the input count to what remains after simulationTime of slotTime is spent, and sets
        /// _elapsedTime so the partly made product resumes. The int casts drop fractions of a
        /// second from both diff and the duration.
        /// </summary>
        private void UpdateItemDtoCount(ItemDto itemDto, float slotTime, float simulationTime)
        {
            float recipeTime = _resultItemData.MadableRecipe.Duration;
            int amount = _resultItemData.MadableRecipe.RequiredItems[0].Amount;
            // Time still left over after the catch-up. The whole multiples of the recipe duration
            // are the products left, each taking the recipe's amount of input items.
            float diff = slotTime - simulationTime;
            int count = (int)diff / (int)recipeTime;
            int remainder = (int)diff % (int)recipeTime;
            itemDto.ItemCount = count * amount;
            float elapsedTime = 0f;
            if (remainder != 0)
            {
                itemDto.ItemCount += amount;
                // A remainder means one more product is partly done. Example: diff 11, duration 5
                // gives count 2 plus 1, and elapsed (1 - 0.2) * 5 = 4.
                elapsedTime = (1f - (diff / recipeTime - count)) * recipeTime;
            }

            _elapsedTime = elapsedTime;
        }

        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            // Opens the one-item window bound to this workstation.
            WindowsUIConroller.I.OpenOneItemMadable(this);
        }
        /// <summary>
        /// Must run before Start, since Start reads the data only once.
        /// </summary>
        public void RestoreData(OneItemDto data)
        {
            _restoreData = data;
        }

        public OneItemDto GetStorageData(BuildablePieceDto buildable)
        {
            // An empty slot is saved as null, which Start treats as nothing to restore.
            var output = OutputHolder.HasItem ? ItemDto.CreateFromItemHolder(OutputHolder) : null;
            var input = InputHolder.HasItem ? ItemDto.CreateFromItemHolder(InputHolder) : null;

            // The current UTC ticks become the backup time from which Start works out the seconds
            // away.
            return new OneItemDto(
                buildable.objName,
                buildable.position,
                buildable.rotation,
                input,
                output,
                _elapsedTime,
                DateTime.UtcNow.Ticks);
        }

        protected override void On_SkipSuccessed(int amount)
        {
            base.On_SkipSuccessed(amount);
            // A full elapsed time ends C_Process's loop after its current wait, so the product
            // finishes on the next step.
            _elapsedTime = Recipe.Duration;
        }

        /// <summary>
        /// Start tryer for Processing: it refuses when the output cannot take another product. The
        /// coroutine continues from the current _elapsedTime, so a restored partial product
        /// resumes.
        /// </summary>
        private bool TryStart_Processing()
        {
            if (CanAddOutput() == false)
                return false;
 
            StartCoroutine(C_Process());
            return true;
        }

        private void OnStop_Processing()
        {
            // Ending C_Process here keeps ProcessingFinished from firing for an unfinished
            // product.
            StopAllCoroutines();
            Progress.Set(0f);
            _elapsedTime = 0f;
            _proccessingObjects.ForEach((x) => x.SetActive(false));
        }

        private void OnStart_Processing()
        {
            _proccessingObjects.ForEach((x) => x.SetActive(true));
        }

        protected virtual void On_ProcessingFinished()
        {
            // Reset before the chained run below so the next product starts from zero.
            _elapsedTime = 0f;
            
            OutputHolder.TryAddItem(_resultItemData, 1, out int rest, null);

            // Consumes the recipe's required amount for the product just added.
            InputHolder.RemoveFromStack(Recipe.RequiredItems[0].Amount);

            // Chains the next item. This stops by itself when the output can no longer accept the
            // product; an emptied input has already stopped it.
            if (InputHolder.HasItem)
                TryStart_Processing();
        }
        private void On_OutputHolderUpdated(ItemHolder holder)
        {
        }
        /// <summary>
        /// A valid input picks the product and tries to start; any other change, including an
        /// emptied slot, stops processing and clears the product.
        /// </summary>
        private void On_InputHolderUpdated(ItemHolder holder)
        {
            if (holder.HasItem && holder.CurrentItem.HasProperty(m_WorkstationName))
            {
                // This lookup uses GameController's item database, while the restore in Start uses
                // InventoryController's.
                MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(holder.CurrentItem.GetPropertyValue(m_WorkstationName).String, out _resultItemData);

                Recipe = _resultItemData.MadableRecipe;
                
                Processing.TryStart();
            }
            else
            {
                Processing.ForceStop();

                _resultItemData = null;
            }
        }

        /// <summary>
        /// True when the output slot is empty, or holds the same product below its stack size. A
        /// false result also force-stops Processing.
        /// </summary>
        private bool CanAddOutput()
        {
            if(OutputHolder.CurrentItem == null || (_resultItemData.Name == OutputHolder.CurrentItem.Name && 
                OutputHolder.CurrentItem.CurrentInStack < _resultItemData.StackSize))
            {
                return true;
            }
            
            Processing.ForceStop();
            return false;
        }

        /// <summary>
        /// Advances by the fixed step rather than measured time, counting TimeToFinish down and
        /// Progress from 0 to 1. At the end it resets Progress and sends ProcessingFinished, which
        /// adds the product.
        /// </summary>
        IEnumerator C_Process()
        {
            float duration = Recipe.Duration;

            while (_elapsedTime < duration)
            {
                yield return m_UpdateInterval;

                _elapsedTime += UPDATE_INTERVAL;
                TimeToFinish.Set(duration - _elapsedTime);
                Progress.Set(_elapsedTime / duration);
            }

            Progress.Set(0f);
            ProcessingFinished.Send();
        }
    }
}
