// Stand-in for the Ultimate Survival asset's entities: event handlers, vitals, death, interaction.
using System;
using System.Collections.Generic;
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Dto.Animal;
using Velnotia.Storage;

namespace UltimateSurvival
{
	// Health with a maximum; listeners get the change (delta) on a real change.
	public class HealthValue
	{
		float m_Current = 100f;
		Action<float> m_OnChange;

		public float MaxHealth = 100f;

		public float Current
		{
			get { return m_Current; }
			set
			{
				float delta = Mathf.Clamp(value, 0f, MaxHealth) - m_Current;
				if (delta == 0f)
					return;
				m_Current += delta;
				m_OnChange?.Invoke(delta);
			}
		}

		public void AddChangeListener(Action<float> callback) { m_OnChange += callback; }
	}

	public class HealthEventData
	{
		public float Delta { get; private set; }

		public HealthEventData(float delta) { Delta = delta; }
	}

	public class RaycastData
	{
		public GameObject GameObject { get; private set; }

		public RaycastData(GameObject gameObject) { GameObject = gameObject; }
	}

	public class EntityEventHandler : MonoBehaviour
	{
		public HealthValue Health = new HealthValue();
		public Attempt<HealthEventData> ChangeHealth = new Attempt<HealthEventData>();
		public Message Death = new Message();
	}

	public class PlayerEventHandler : EntityEventHandler
	{
		public Value<float> Hunger = new Value<float>(100f);
		public Value<float> Thirst = new Value<float>(100f);
		public Value<float> Stamina = new Value<float>(100f);
		public Value<int> Defense = new Value<int>(0);

		// XP and level are the game's additions; they are kept in the saved progress.
		public Value<int> XP = new Value<int>(0);
		public Value<int> Level = new Value<int>(1);
		public Attempt<int> IncreaseXp = new Attempt<int>();
		public bool IsStatsInited { get; set; }

		public Attempt<Slot> ConsumeItem = new Attempt<Slot>();
		public Attempt<SavableItem, bool> ChangeEquippedItem = new Attempt<SavableItem, bool>();
		public Value<SavableItem> EquippedItem = new Value<SavableItem>(null);
		public Attempt<bool> OpenBuildingPlan = new Attempt<bool>();
		public Message PlaceObject = new Message();
		public Activity Interact = new Activity();
		public Value<RaycastData> RaycastData = new Value<RaycastData>(null);

		// XP the current level needs; level 1 uses the first XpPerLevel step.
		public int XpForCurrentLevel { get { return Step(AppModel.GameState.InGameConfig.XpPerLevel, Level.Get() - 1); } }

		// Learning points of the step that reached the current level (the first for level 2).
		public int LearningPointsCurrentLevel { get { return Step(AppModel.GameState.InGameConfig.LearningPoints, Level.Get() - 2); } }

		void Awake()
		{
			XP.Set(RpgData.XP.Get());
			Level.Set(RpgData.PlayerLevel.Get());
			XP.AddChangeListener(() => RpgData.XP.Set(XP.Get()));
			Level.AddChangeListener(() => RpgData.PlayerLevel.Set(Level.Get()));
		}

		static int Step(List<int> steps, int index)
		{
			return steps[Mathf.Clamp(index, 0, steps.Count - 1)];
		}
	}

	public class EntityBehaviour : MonoBehaviour
	{
		EntityEventHandler m_Entity;

		public EntityEventHandler Entity
		{
			get
			{
				if (m_Entity == null)
					m_Entity = GetComponentInParent<EntityEventHandler>();
				return m_Entity;
			}
		}
	}

	public class PlayerBehaviour : MonoBehaviour
	{
		PlayerEventHandler m_Player;

		public PlayerEventHandler Player
		{
			get
			{
				if (m_Player == null)
					m_Player = GetComponentInParent<PlayerEventHandler>();
				return m_Player;
			}
		}
	}

	// Applies health changes to the entity; damage is reduced by the resistance (0 to 1).
	public class EntityVitals : EntityBehaviour
	{
		[SerializeField] [Range(0f, 1f)] float m_Resistance;

		protected virtual void Awake()
		{
			Entity.ChangeHealth.SetTryer(Try_ChangeHealth);
		}

		public void Init(AnimalDto animal)
		{
			m_Resistance = animal.Resistance;
			Entity.Health.MaxHealth = animal.MaxHealth;
			Entity.Health.Current = animal.MaxHealth;
		}

		bool Try_ChangeHealth(HealthEventData data)
		{
			Entity.Health.Current += data.Delta < 0f ? data.Delta * (1f - m_Resistance) : data.Delta;
			return true;
		}
	}

	public class EntityDeathHandler : EntityBehaviour
	{
		[SerializeField] protected bool m_destroyOnDeath;
		// What the death shows, such as a killed animal's loot.
		[SerializeField] GameObject[] m_EnableOnDeath = new GameObject[0];

		protected virtual void Start()
		{
			Entity.Health.AddChangeListener(On_HealthChanged);
		}

		void On_HealthChanged(float delta)
		{
			if (delta < 0f && Entity.Health.Current <= 0f)
				On_Death();
		}

		protected virtual void On_Death()
		{
			Entity.Death.Send();
			foreach (var shown in m_EnableOnDeath)
				shown.SetActive(true);
			if (m_destroyOnDeath)
				Destroy(gameObject);
		}
	}

	// Equips what the player asks for.
	public class FPManager : PlayerBehaviour
	{
		void Awake()
		{
			Player.ChangeEquippedItem.SetTryer(TryChange_EquippedItem);
		}

		bool TryChange_EquippedItem(SavableItem item, bool instantly)
		{
			Player.EquippedItem.Set(item);
			return true;
		}
	}

	public abstract class InteractableObject : MonoBehaviour
	{
		public abstract void OnInteract(PlayerEventHandler player, FPManager fpManager);
	}

	// Marks objects whose interaction opens the inventory.
	public interface IInventoryTrigger
	{
	}
}
