/*
 * A serializable name and amount pair, set in the inspector and exposed as read-only properties.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

namespace UltimateSurvival
{
	[Serializable]
	public class ConstructableSlotInfo
	{
		[SerializeField] private string m_name = default;
		[SerializeField] private int m_amount = default;

		public string Name => m_name;
		public int Amount => m_amount;
	}
}
