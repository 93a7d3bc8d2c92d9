/*
 * Runs a station that burns fuel to turn input items into result items in an output holder, and on
 * load catches up on the time that passed while it was saved. Start creates the three holders and
 * subscribes to their updates. If RestoreData was called before Start, Start simulates the time
 * since the backup. On_HolderUpdated decides whether to start the C_Burn coroutine or stop it, and
 * C_Burn drains the input and fuel timers each tick. The IsBurning listener turns the fire, sound,
 * damage area and light on and off, and GetStorageData takes a timestamped snapshot of all three
 * holders.
 */
using System;
using System.Collections;
using System.Linq;
using Velnotia.Dto;
using Velnotia;
using Velnotia.UI;
using UnityEngine;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;

namespace UltimateSurvival
{
	public class BurnableItemInteractable : ProgressInteractableObject, IInventoryTrigger, IRestorableItem<SmeltingStationDto>
	{
		/// <summary>
		/// Each tick of C_Burn subtracts this many seconds from both the input timer and the fuel
		/// timer.
		/// </summary>
		const float UPDATE_INTERVAL = 0.1f;
	
		[Header("Fire")] [SerializeField] private ParticleSystem m_Fire;
		[SerializeField] private AudioSource m_FireSource;
		[SerializeField] private Firelight m_FireLight;

        [Header("Damage (Optional)")]
        [SerializeField] private DamageArea m_DamageArea;

		[SerializeField] [Range(1, 18)] private int m_LootContainerSize = 1;
		[SerializeField] [Range(0f, 1f)] private float m_FireVolume = 0.6f;

		[SerializeField] private string m_WorkstationName = default;
		
		public Value<bool> IsBurning = new BoolValue(false);
		private Coroutine m_BurningHandler;
		/// <summary>
		/// These hold the live property values of the current input and fuel items, and writing to
		/// them through SetValue changes those items; StopBurning sets them back to null.
		/// </summary>
		private ItemProperty.Value m_BurnTimeProperty;
		private ItemProperty.Value m_FuelTimeProperty;
		/// <summary>
		/// One cached wait is reused on every tick.
		/// </summary>
		private WaitForSeconds m_UpdateInterval = new WaitForSeconds(UPDATE_INTERVAL);

		/// <summary>
		/// This is the item made from the current input, found by the name stored in the input's
		/// property called m_WorkstationName.
		/// </summary>
		private ItemData _resultItemData;

		/// <summary>
		/// Set by RestoreData and read only in Start, so RestoreData must come first.
		/// </summary>
		private SmeltingStationDto _restoreData;
		public string WorkstationName => m_WorkstationName;
		private string m_FuelProperyName = "Fuel Time";
		private string m_InputProperyName = "Burn Time";
		public string InputPropertyName => m_InputProperyName;
		public string FuelPropertyName => m_FuelProperyName;
		

		public ItemHolder FuelHolder { get; private set; }
		public ItemHolder InputHolder { get; private set; }
		public ItemHolder OutputHolder { get; private set; }

		protected override void Start()
		{
            base.Start();

			FuelHolder = new ItemHolder();
			InputHolder = new ItemHolder();
			OutputHolder = new ItemHolder();

			FuelHolder.Updated.AddListener(On_HolderUpdated);
			InputHolder.Updated.AddListener(On_HolderUpdated);

			IsBurning.AddChangeListener(OnChanged_IsBurning);
			// Forcing the update runs OnChanged_IsBurning even though the value is unchanged, so
			// the effects start in their off state.
			IsBurning.SetAndForceUpdate(false);

			if (_restoreData != null)
			{
				Database database = InventoryController.Instance.Database;
				if (_restoreData.LootItem != null)
				{
					database.FindItemByName(_restoreData.LootItem.ItemName, out _resultItemData);
				}
				
				// Elapsed time is simulated only when both fuel and input were saved; otherwise
				// all three slots are restored as they were.
				bool fuelAndInput = _restoreData.FuelItem != null && _restoreData.InputItem != null;

				if (fuelAndInput)
				{
					ItemData inputItemData, fuelItemData;
					var totalFuelTime = CalculateTime(_restoreData.FuelItem, out fuelItemData, m_FuelProperyName);
					var totalInputTime = CalculateTime(_restoreData.InputItem, out inputItemData, m_InputProperyName);
					//it could be preview when smelting station does not have loot item
					if (_resultItemData == null)
					{
						// With no saved loot, the output type comes from the input's workstation
						// property; Single throws unless there is exactly one match.
						ItemProperty.Value workstationProperty =
							inputItemData.PropertyValues.Single(x => x.Name == m_WorkstationName);
						InventoryController.Instance.Database.FindItemByName(workstationProperty.String, out _resultItemData);
					}

					var totalOututTime = CalculateOutputTime(inputItemData, _restoreData.InputItem);
					// Integer division drops any fraction, so this counts whole seconds since the
					// backup.
					var timeDiff = (DateTime.UtcNow.Ticks - _restoreData.BackupTime)/TimeSpan.TicksPerSecond;

					// Burning stops at whichever runs out first: fuel, input, output room or
					// elapsed time; for example fuel 50, input 30, room 100 and elapsed 3600 give
					// 30 seconds.
					var simulationTime = Math.Min(Math.Min(totalFuelTime, totalInputTime),
						Math.Min(totalOututTime, timeDiff));
					var inputCount = _restoreData.InputItem.ItemCount;
					UpdateItemDtoCount(_restoreData.InputItem, inputItemData, m_InputProperyName, totalInputTime, simulationTime);
					UpdateItemDtoCount(_restoreData.FuelItem, fuelItemData, m_FuelProperyName, totalFuelTime, simulationTime);

					int consumedInputCount = inputCount - _restoreData.InputItem.ItemCount;
					int existOutput = _restoreData.LootItem != null ? _restoreData.LootItem.ItemCount : 0;
					// Only the first recipe requirement is used, with integer division; for
					// example 5 existing outputs, 7 inputs consumed and 2 inputs per output give 5
					// + 3 = 8.
					int newLootItemSize = existOutput + (consumedInputCount/_resultItemData.MadableRecipe.RequiredItems[0].Amount);
					// The loot slot is not restored in this branch, so this rebuilds the whole
					// output stack, old loot included.
					CollectionUtils.AddItem(_resultItemData, newLootItemSize, OutputHolder, null);
					database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
					database.TryRestoreSlot(_restoreData.FuelItem, FuelHolder);
				}
				else
				{
					database.TryRestoreSlot(_restoreData.LootItem, OutputHolder);
					database.TryRestoreSlot(_restoreData.FuelItem, FuelHolder);
					database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
				}
			}
        }

		private float CalculateOutputTime(ItemData inputItemData, ItemDto itemDto)
		{
			// Room left in the output stack times inputs per output gives the inputs needed to
			// fill it: stack 20, 5 held, 2 per output gives 30. A full stack gives no time.
			var remained = _resultItemData.StackSize - (_restoreData.LootItem != null ? _restoreData.LootItem.ItemCount : 0);
			var itemCountByStack = remained * _resultItemData.MadableRecipe.RequiredItems[0].Amount;

			ItemProperty.Value inputProperty = inputItemData.PropertyValues.Single(x => x.Name == m_InputProperyName);
			// The current input counts with its saved remaining time and every other input with a
			// full unit time; for example 30 needed, 4 s each and 1.5 s left give 29·4 + 1.5 =
			// 117.5. Max clamps the -1 that a full stack produces.
			return Math.Max(0f, (itemCountByStack-1) * inputProperty.Float.Current + itemDto.GetPropertyValueByName(m_InputProperyName));
		}

		/// <summary>
		/// Rewrites the saved count and the remaining time of the top unit after a simulation.
		/// </summary>
		private void UpdateItemDtoCount(ItemDto itemDto, ItemData itemData, string propertyName, float slotTime, float simulationTime)
		{
			var property = itemData.PropertyValues.Single(x => x.Name == propertyName);
			var floatProperty = property.Float;
			var resultSlotTime = slotTime - simulationTime;
			// Both operands are truncated to integers; for example 25 − 10 = 15 seconds left at 4
			// per unit gives 3 whole units with remainder 3, so the count becomes 4 and the value
			// becomes Default·0.75.
			var itemFullTimeCount = (int) resultSlotTime / (int)floatProperty.Current;
			var remainder = (int)resultSlotTime % (int) floatProperty.Current;
			itemDto.ItemCount = itemFullTimeCount;
			var newValue = floatProperty.Default;
			if (remainder != 0)
			{
				itemDto.ItemCount += 1;
				newValue = floatProperty.Default * ((resultSlotTime/floatProperty.Current) - itemFullTimeCount);
			}

			// Writes the recomputed remaining time into the matching saved property entry.
			for (int i = 0; i < itemDto.propertyNames.Count; i++)
			{
				if (itemDto.propertyNames[i] == propertyName)
				{
					itemDto.propertyValues[i] = newValue;
				}	
			}
		}
		
		private float CalculateTime(ItemDto itemDto, out ItemData resultItemData, string propertyName)
		{
			InventoryController.Instance.Database.FindItemByName(itemDto.ItemName, out resultItemData);
			ItemProperty.Value property = resultItemData.PropertyValues.Single(x => x.Name == propertyName);
			// Total seconds in a saved stack are full times for all units but the top one, plus
			// that unit's saved remainder; for example 3 units at 10 with 4 left give 24.
			return (itemDto.ItemCount - 1) * property.Float.Current + itemDto.GetPropertyValueByName(propertyName);
		}
		
		public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
		{
			WindowsUIConroller.I.OpenBurnableItem(this);
        }

        protected override void On_SkipSuccessed(int amount)
        {
            base.On_SkipSuccessed(amount);

            ItemProperty.Float floatProp = m_BurnTimeProperty.Float;
            // With the timer at zero, the next C_Burn tick drops it below zero and finishes the
            // current unit.
            floatProp.Current = 0f;

            m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, floatProp);
        }
        
        void On_HolderUpdated(ItemHolder holder)
        {
	        // The result item is looked up again on every holder change, before deciding whether
	        // to burn.
	        if (InputHolder.HasItem && InputHolder.CurrentItem.HasProperty(m_WorkstationName))
	        {
		        var item = InputHolder.CurrentItem;
		        Database database = GameController.Instance.ItemDatabase;
                
		        string itemName = item.GetPropertyValue(m_WorkstationName).String;
		        database.FindItemByName(itemName, out _resultItemData);
	        }
	        else
	        {
		        _resultItemData = null;
	        }

			bool shouldStop = false;

			if (FuelHolder.HasItem && InputHolder.HasItem)
            {
                if (FuelHolder.CurrentItem.HasProperty(m_FuelProperyName) &&
                    InputHolder.CurrentItem.HasProperty(m_InputProperyName) &&
                    InputHolder.CurrentItem.HasProperty(m_WorkstationName) && CanAddOutput())
                {
                    // If the station is already burning, the existing coroutine and its captured
                    // properties are kept.
                    if (!IsBurning.Get())
                    {
                        m_FuelTimeProperty = FuelHolder.CurrentItem.GetPropertyValue(m_FuelProperyName);
                        m_BurnTimeProperty = InputHolder.CurrentItem.GetPropertyValue(m_InputProperyName);
                        IsBurning.Set(true);

                        m_BurningHandler = StartCoroutine(C_Burn());
                    }
                }
                else
                {
                    shouldStop = true;
                }
            }
            else
            {
                shouldStop = true;
            }

			if (IsBurning.Get() && shouldStop)
			{
				StopBurning();
			}
        }
        
		void OnChanged_IsBurning()
		{
			if (IsBurning.Get())
			{
				m_Fire.Play(true);
				GameController.Audio.LerpVolumeOverTime(m_FireSource, m_FireVolume, 3f);
				if (m_DamageArea)
				{
					m_DamageArea.Active = true;
				}
			}
			else
			{
				m_Fire.Stop(true);
				GameController.Audio.LerpVolumeOverTime(m_FireSource, 0f, 3f);
				if (m_DamageArea)
				{
					m_DamageArea.Active = false;
				}

				// Progress and time left reset to zero whenever burning stops.
				Progress.Set(0f);
				TimeToFinish.Set(0f);
			}

			m_FireLight.Toggle(IsBurning.Get());
		}

		private IEnumerator C_Burn()
        {
			while (true)
			{
				yield return m_UpdateInterval;
				
				// Stops if either holder was emptied from outside the station.
				if(!FuelHolder.CurrentItem || !InputHolder.CurrentItem)
				{
					StopBurning();
					break;
				}

				ItemProperty.Float inputProperty = m_BurnTimeProperty.Float;
				inputProperty.Current -= UPDATE_INTERVAL;

				m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, inputProperty);
				
				Progress.Set(1 - inputProperty.Ratio);
				TimeToFinish.Set(inputProperty.Current);

				// A finished unit adds one output. The last input clears the holder and ends the
				// run; otherwise the timer resets and the stack shrinks by one.
				if (inputProperty.Current <= 0f)
				{
					CollectionUtils.AddItem(_resultItemData, 1, OutputHolder, null);
					if (InputHolder.CurrentItem.CurrentInStack == 1)
					{						
						InputHolder.SetItem(null);
						StopBurning();
						break;
					}
						
					inputProperty.Current = inputProperty.Default;
					m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, inputProperty);
					InputHolder.CurrentItem.CurrentInStack -= 1;
				}

				// Fuel drains after the input on each tick, and running out of the last fuel unit
				// ends the run.
				ItemProperty.Float fuelProperty = m_FuelTimeProperty.Float;
				fuelProperty.Current -= UPDATE_INTERVAL;
				m_FuelTimeProperty.SetValue(ItemProperty.Type.Float, fuelProperty);

				if (fuelProperty.Current <= 0f)
				{
					if(FuelHolder.CurrentItem.CurrentInStack == 1)
					{
						FuelHolder.SetItem(null);
						StopBurning();
						break;
					}

					fuelProperty.Current = fuelProperty.Default;
					m_FuelTimeProperty.SetValue(ItemProperty.Type.Float, fuelProperty);
					FuelHolder.CurrentItem.CurrentInStack -= 1;
				}
			}
        }

        /// <summary>
        /// Setting IsBurning to false through its listener turns off the effects and resets
        /// progress; the references are cleared so the next start captures them again.
        /// </summary>
        void StopBurning()
        {
			m_FuelTimeProperty = null;
            m_BurnTimeProperty = null;
            _resultItemData = null;
            IsBurning.Set(false);

			if(m_BurningHandler != null)
				StopCoroutine(m_BurningHandler);

			m_BurningHandler = null;
		}

		public void RestoreData(SmeltingStationDto data)
		{
			_restoreData = data;
		}

		/// <summary>
		/// The UTC ticks stored here are what Start later subtracts to find the elapsed time.
		/// </summary>
		public SmeltingStationDto GetStorageData(BuildablePieceDto buildable)
		{
			SimpleItemDto loot = null;
			if (OutputHolder.HasItem)
			{
				loot = new SimpleItemDto(OutputHolder.CurrentItem);
			}

			ItemDto fuelItem = null;
			if (FuelHolder.HasItem)
			{
				fuelItem = ItemDto.CreateFromItemHolder(FuelHolder);
			}
			
			ItemDto inputItem = null;
			if (InputHolder.HasItem)
			{
				inputItem = ItemDto.CreateFromItemHolder(InputHolder);
			}
 
			return new SmeltingStationDto
			(
				buildable.objName,
				buildable.position, buildable.rotation,
				fuelItem,
				inputItem,
				loot,
				DateTime.UtcNow.Ticks
			);		
		}

		private bool CanAddOutput()
		{
			// Output can be added when the slot is empty, or when it holds the same item with room
			// left in its stack.
			return !OutputHolder.HasItem || (_resultItemData.Name == OutputHolder.CurrentItem.Name && OutputHolder.CurrentItem.CurrentInStack < _resultItemData.StackSize);
		}
    }
}
