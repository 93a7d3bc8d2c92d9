using UnityEngine;
using Velnotia.Storage;

namespace UltimateSurvival
{
	/// <summary>
	/// A workstation that shows its progress and lets the player pay coins to finish the current
	/// item at once.
	/// </summary>
	public abstract class ProgressInteractableObject : InteractableObject
	{
		public Value<float> Progress = new Value<float>(0f);
		public Value<float> TimeToFinish = new Value<float>(0f);
		public Attempt<int> Skip = new Attempt<int>();

		protected virtual void Start()
		{
			Skip.SetTryer(Try_Skip);
			Skip.AddListener(On_SkipSuccessed);
		}

		bool Try_Skip(int price)
		{
			return RpgData.Coins.Get() >= price;
		}

		/// <summary>
		/// Takes the price; subclasses then finish the current item.
		/// </summary>
		protected virtual void On_SkipSuccessed(int amount)
		{
			RpgData.Coins.Set(RpgData.Coins.Get() - amount);
		}
	}
}
