// Stand-in for the Ultimate Survival asset's event types (Value, Activity, Attempt, Message).
using System;
using System.Collections.Generic;

namespace UltimateSurvival
{
	public class Value<T>
	{
		T m_Value;
		T m_LastValue;
		Action m_OnChange;

		public Value(T initialValue)
		{
			m_Value = initialValue;
			m_LastValue = initialValue;
		}

		public T Get() { return m_Value; }

		public T GetLastValue() { return m_LastValue; }

		public void Set(T value)
		{
			if (!EqualityComparer<T>.Default.Equals(m_Value, value))
				SetAndForceUpdate(value);
		}

		public void SetAndForceUpdate(T value)
		{
			m_LastValue = m_Value;
			m_Value = value;
			m_OnChange?.Invoke();
		}

		public void AddChangeListener(Action callback) { m_OnChange += callback; }

		public void RemoveChangeListener(Action callback) { m_OnChange -= callback; }
	}

	public class BoolValue : Value<bool>
	{
		public BoolValue(bool initialValue) : base(initialValue) { }
	}

	public class Activity
	{
		readonly List<Func<bool>> m_StartTryers = new List<Func<bool>>();
		Action m_OnStart;
		Action m_OnStop;

		public bool Active { get; private set; }

		public void AddStartTryer(Func<bool> tryer) { m_StartTryers.Add(tryer); }

		public void AddStartListener(Action listener) { m_OnStart += listener; }

		public void AddStopListener(Action listener) { m_OnStop += listener; }

		public bool TryStart()
		{
			if (Active)
				return false;
			foreach (var tryer in m_StartTryers)
				if (!tryer())
					return false;
			Active = true;
			m_OnStart?.Invoke();
			return true;
		}

		public bool ForceStop()
		{
			if (!Active)
				return false;
			Active = false;
			m_OnStop?.Invoke();
			return true;
		}
	}

	public class Attempt<T>
	{
		Func<T, bool> m_Tryer;
		Action<T> m_Listeners;

		public void SetTryer(Func<T, bool> tryer) { m_Tryer = tryer; }

		public void AddListener(Action<T> listener) { m_Listeners += listener; }

		public void RemoveListener(Action<T> listener) { m_Listeners -= listener; }

		public bool Try(T arg)
		{
			if (m_Tryer == null || !m_Tryer(arg))
				return false;
			m_Listeners?.Invoke(arg);
			return true;
		}
	}

	public class Attempt<T, V>
	{
		Func<T, V, bool> m_Tryer;

		public void SetTryer(Func<T, V, bool> tryer) { m_Tryer = tryer; }

		public bool Try(T arg1, V arg2)
		{
			return m_Tryer != null && m_Tryer(arg1, arg2);
		}
	}

	public class Message
	{
		Action m_Listeners;

		public void AddListener(Action listener) { m_Listeners += listener; }

		public void Send() { m_Listeners?.Invoke(); }
	}

	public class Message<T>
	{
		Action<T> m_Listeners;

		public void AddListener(Action<T> listener) { m_Listeners += listener; }

		public void RemoveListener(Action<T> listener) { m_Listeners -= listener; }

		public void Send(T arg) { m_Listeners?.Invoke(arg); }
	}
}
