// Stand-in for the Ultimate Survival asset's world pieces: loot, AI settings, buildings, fire, effects.
using System.Collections.Generic;
using UnityEngine;
using Velnotia.Dto.Animal;

namespace UltimateSurvival
{
	public partial class LootObject : InteractableObject, IInventoryTrigger
	{
		[SerializeField] int m_Capacity = 8;

		List<ItemHolder> m_ItemHolders;

		public List<ItemHolder> ItemHolders
		{
			get { return m_ItemHolders ?? (m_ItemHolders = InventoryUtils.CreateListOfHolders(m_Capacity)); }
		}

		public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
		{
			WindowsUIConroller.I.OpenLootObject(this);
		}

		// An animal's drops: each reward goes in by its chance.
		public void Init(AnimalDto animal)
		{
			var database = MonoSingleton<GameController>.Instance.ItemDatabase;
			foreach (var reward in animal.Reward)
			{
				if (Random.Range(0f, 1f) <= reward.Chance && database.FindItemByName(reward.ItemName, out ItemData itemData))
					CollectionUtils.AddItem(itemData, reward.ItemCount, ItemHolders);
			}
		}
	}

	public class DamageArea : MonoBehaviour
	{
		[SerializeField] float m_DamagePerSecond = 10f;

		public bool Active { get; set; }

		void OnTriggerStay(Collider other)
		{
			var entity = other.GetComponentInParent<EntityEventHandler>();
			if (Active && entity != null)
				entity.ChangeHealth.Try(new HealthEventData(-m_DamagePerSecond * Time.deltaTime));
		}
	}

	public class Firelight : MonoBehaviour
	{
		public void Toggle(bool on)
		{
			gameObject.SetActive(on);
		}
	}

	public class ReorderableList<T> : IEnumerable<T>
	{
		public List<T> List = new List<T>();

		public IEnumerator<T> GetEnumerator() { return List.GetEnumerator(); }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return List.GetEnumerator(); }
	}

	public class ReorderableAttribute : System.Attribute
	{
	}

	public class ClampAttribute : System.Attribute
	{
		public readonly float Min, Max;

		public ClampAttribute(float min, float max)
		{
			Min = min;
			Max = max;
		}
	}
}

namespace UltimateSurvival.AI
{
	public class AISettings : MonoBehaviour
	{
		public float HitDamage { get; private set; }
		public float MaxAttackDistance { get; private set; }

		public void Init(AnimalDto animal)
		{
			HitDamage = animal.HitDamage;
			MaxAttackDistance = animal.MaxAttackDistance;
		}
	}
}

namespace UltimateSurvival.Building
{
	public class BuildingHolder : MonoBehaviour
	{
		public BuildingPiece[] Pieces { get { return GetComponentsInChildren<BuildingPiece>(); } }
	}

	public partial class BuildingPiece : MonoBehaviour
	{
		public string Name { get { return name; } }
	}
}

namespace UltimateSurvival.StandardAssets
{
	public class DOF : MonoBehaviour
	{
	}

	public class ColorCorrection : MonoBehaviour
	{
	}
}

namespace UltimateSurvival.Debugging
{
	public class ReorderableItemToAddList : ReorderableList<StartupItems.ItemToAdd>
	{
	}
}
