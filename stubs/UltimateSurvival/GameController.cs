// Stand-in for the Ultimate Survival asset's GameController and its audio and input helpers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival
{
	public class GameController : MonoSingleton<GameController>
	{
		public static class Day
		{
			public const int hours = 24;
		}

		static PlayerEventHandler s_LocalPlayer;

		public static Value<float> NormalizedTime = new Value<float>(0f);

		public static InputManager InputManager { get; } = new InputManager();

		public static AudioUtils Audio { get { return MonoSingleton<AudioUtils>.Instance; } }

		public static PlayerEventHandler LocalPlayer
		{
			get
			{
				if (s_LocalPlayer == null)
					s_LocalPlayer = FindObjectOfType<PlayerEventHandler>();
				return s_LocalPlayer;
			}
		}

		public ItemDatabase ItemDatabase;
		public BuildableDatabase BuildableDatabase;
		public CameraConfigDataHolder CameraConfigDataHolder;

		// The asset's day cycle: the time of day runs from 0 (midnight) to 1 over a day of this many seconds.
		[SerializeField] float m_DayDuration = 600f;

		void Update()
		{
			NormalizedTime.Set((NormalizedTime.Get() + Time.deltaTime / m_DayDuration) % 1f);
		}
	}

	// Axis values come from the host, which sets them as the player's input.
	public class InputManager
	{
		readonly Dictionary<string, float> m_Axes = new Dictionary<string, float>();

		public float GetAxis(string axis)
		{
			m_Axes.TryGetValue(axis, out float value);
			return value;
		}

		public void SetAxis(string axis, float value)
		{
			m_Axes[axis] = value;
		}
	}

	public class AudioUtils : MonoSingleton<AudioUtils>
	{
		AudioSource m_2DSource;

		public void Play2D(AudioClip clip, float volume)
		{
			if (m_2DSource == null)
				m_2DSource = gameObject.AddComponent<AudioSource>();
			m_2DSource.PlayOneShot(clip, volume);
		}

		public void LerpVolumeOverTime(AudioSource source, float targetVolume, float duration)
		{
			StartCoroutine(C_LerpVolume(source, targetVolume, duration));
		}

		IEnumerator C_LerpVolume(AudioSource source, float targetVolume, float duration)
		{
			float startVolume = source.volume;
			for (float t = 0f; t < duration; t += Time.deltaTime)
			{
				source.volume = Mathf.Lerp(startVolume, targetVolume, t / duration);
				yield return null;
			}
			source.volume = targetVolume;
		}
	}

	public class BuildableDatabase : ScriptableObject
	{
		public List<GameObject> Pieces = new List<GameObject>();

		public GameObject GetGameObject(string name)
		{
			return Pieces.Find(x => x.name == name);
		}
	}
}
