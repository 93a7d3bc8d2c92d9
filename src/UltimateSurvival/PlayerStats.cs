/*
 * Sets up the player's stats from the game config and saved RpgData, then keeps them in sync. Each
 * stat change is written back to RpgData, worn clothes set total defense, consumables change
 * thirst, hunger and health, and gained XP raises levels. Awake only sets max health, while Start
 * loads saved values before it adds listeners and tryers, and it sets IsStatsInited last.
 */
using System;
using Velnotia.Core;
using Velnotia.Storage;
using UltimateSurvival.GUISystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Velnotia.UI;
using UnityLogger;

namespace UltimateSurvival
{
	/// <summary>
	/// Setups the player's info based on the game.
	/// </summary>
	public class PlayerStats : PlayerBehaviour
	{
		static ILog Log;
		
		static PlayerStats()
		{
			Log = LogManager.GetLogger("PlayerStats");
			Log.Color = Color.yellow;
		}

		[SerializeField]
		protected AudioClip m_LevelUpSound;
		[SerializeField]
		protected float m_LevelUpVolume = 0.5f;

		List<ItemHolder> m_EquipmentHolders;

		void Awake()
		{
			Player.Health.MaxHealth = AppModel.GameState.PlayerConfig.MaxHealth;
		}

		IEnumerator Start()
		{
			// Resumes at the end of the first frame, after the Start calls of that frame have run.
			yield return new WaitForEndOfFrame();

			MonoSingleton<InventoryController>.Instance.EquipmentChanged.AddListener(On_EquipmentChanged);
			m_EquipmentHolders = CharacterUIController.I.ClothHolders;

			foreach (var holder in m_EquipmentHolders)
			{
				On_EquipmentChanged(holder);
			}
			Player.IncreaseXp.SetTryer(Try_IncreaseXp);
			Player.Level.AddChangeListener(On_LevelUp);

			// Saved values are loaded before the change listeners below are added, so loading does
			// not write them straight back to RpgData.
			Player.Health.Current = RpgData.Health.Get();
			Player.Thirst.Set(RpgData.Thirst.Get());
			Player.Stamina.Set(RpgData.Stamina.Get());
			Player.Hunger.Set(RpgData.Hunger.Get());

			Player.Health.AddChangeListener(On_PlayerHealthChanged);
			Player.Thirst.AddChangeListener(On_PlayerThirstChanged);
			Player.Stamina.AddChangeListener(On_PlayerStaminaChanged);
			Player.Hunger.AddChangeListener(On_PlayerHungerChanged);
			Player.ConsumeItem.SetTryer(On_ConsumeItem);
			Player.IsStatsInited = true;
		}

		float m_LastConsumeTime;
		float m_LastConsumeSoundLength;

		/// <summary>
		/// Uses one unit of the slot's item only if it has Can Consume and more than 0.1 s has
		/// passed since the last use; otherwise it returns false and nothing is used.
		/// </summary>
		bool On_ConsumeItem(Slot slot)
		{
			var item = slot.CurrentItem;
			if (item.HasProperty("Can Consume") && Time.time - m_LastConsumeTime > 0.1f)
			{
				//thirst
				if (item.HasProperty("Thirst Change"))
				{
					var thirstProperty = item.GetPropertyValue("Thirst Change");
					if (Player.Thirst.Get() < 100 || Player.Thirst.Get() > 0)
					{
						Player.Thirst.Set(Player.Thirst.Get()+thirstProperty.RandomInt.RandomValue);
					}
				}
				//hunger
				if (item.HasProperty("Hunger Change"))
				{
					var hungerProperty = item.GetPropertyValue("Hunger Change");
					if (Player.Hunger.Get() <100 || Player.Hunger.Get()> 0)
					{
						Player.Hunger.Set(Player.Hunger.Get()+hungerProperty.RandomInt.RandomValue);
					}
				}
				//health+
				if (item.HasProperty("Health Change"))
				{
					var healthProperty = item.GetPropertyValue("Health Change");
					Player.ChangeHealth.Try(new HealthEventData(healthProperty.RandomInt.RandomValue));
				}
                
				// The sound plays only once the previous consume sound has had time to end,
				// measured from the last use; a 0.8 s clip blocks new sounds for 0.8 s.
				if (item.HasProperty("Consume Sound") && Time.time - m_LastConsumeTime > m_LastConsumeSoundLength)
				{
					var consumeSound = item.GetPropertyValue("Consume Sound").Sound;
					m_LastConsumeSoundLength = consumeSound.length;
					GameController.Audio.Play2D(consumeSound, 1);
				}
				item.CurrentInStack -= 1;
				m_LastConsumeTime = Time.time;
                
                
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Each of these listeners writes its stat back to RpgData, so the saved copy follows every
		/// change.
		/// </summary>
		void On_PlayerHealthChanged(float delta)
		{
			RpgData.Health.Set(Player.Health.Current);
		}

		void On_PlayerThirstChanged()
		{
			RpgData.Thirst.Set(Player.Thirst.Get());
		}

		void On_PlayerStaminaChanged()
		{
			RpgData.Stamina.Set(Player.Stamina.Get());
		}

		void On_PlayerHungerChanged()
		{
			RpgData.Hunger.Set(Player.Hunger.Get());
		}

		/// <summary>
		/// Ignores which holder changed and sums Defense over all worn clothes, so items with 3 and
		/// 5 give 8; the stat is set only when the sum differs.
		/// </summary>
		void On_EquipmentChanged(ItemHolder holder)
		{
			int equipmentDefense = 0;

			//recount defense
			foreach (var d in m_EquipmentHolders)
			{
				if (d.HasItem)
				{
					if (d.CurrentItem.HasProperty("Defense"))
						equipmentDefense += d.CurrentItem.GetPropertyValue("Defense").Int.Current;
				}
			}

			if (Player.Defense.Get() != equipmentDefense)
				Player.Defense.Set(equipmentDefense);
		}

		/// <summary>
		/// Multiplies XP by the boost factor while the boost lasts and rounds up, then levels up
		/// only when XP goes past the threshold. Without boost, a threshold of 100, XP of 90 and a
		/// gain of 20 give 110. The level rises by PointsPerLevel, XP resets to 0, and the leftover
		/// 10 goes back through Player.IncreaseXp, whose tryer is this method, so one large gain
		/// can span several levels.
		/// </summary>
		bool Try_IncreaseXp(int xpToAdd)
		{
			float xp = xpToAdd;
			if (IsBoostOn())
			{
				xp *= RpgData.BoostFactor.Get();
			}
			int newXp = Mathf.CeilToInt(Player.XP.Get() + xp);
			Player.XP.Set(newXp);
            
			int xpForCurrentLevel = Player.XpForCurrentLevel;
			if (Player.XP.Get() > xpForCurrentLevel)
			{
				Player.Level.Set(Player.Level.Get() + AppModel.GameState.InGameConfig.PointsPerLevel);
				if(m_LevelUpSound)
					GameController.Audio.Play2D(m_LevelUpSound, m_LevelUpVolume);
				AppModel.AnController.SetUserLevel(Player.Level.Get());
				int leftoverXp = Player.XP.Get() - xpForCurrentLevel;
				Player.XP.Set(0);
				
				Player.IncreaseXp.Try(leftoverXp);
			}
			return true;
		}

		bool IsBoostOn()
		{
			return DateTime.UtcNow < RpgData.XpBoostExpiredDate;
		}
        
		/// <summary>
		/// Refills hunger, thirst and stamina to 100 and health to max, then adds this level's
		/// learning points to both the spendable and the total count.
		/// </summary>
		void On_LevelUp()
		{
			Player.Hunger.Set(100);
			Player.Thirst.Set(100);
			Player.Stamina.Set(100);
			Player.Health.Current = Player.Health.MaxHealth;
			var learnPoints = Player.LearningPointsCurrentLevel;
			RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() + learnPoints);
			RpgData.TotalLearnPoints.Set(RpgData.TotalLearnPoints.Get() + learnPoints);
		}
	}
}
