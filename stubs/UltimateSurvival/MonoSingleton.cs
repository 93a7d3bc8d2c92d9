// Stand-in for the Ultimate Survival asset's MonoSingleton.
using UnityEngine;

namespace UltimateSurvival
{
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T s_Instance;

		// The scene's instance, found on first use; one is created when the scene holds none.
		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType<T>();
					if (s_Instance == null)
						s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_Instance;
			}
		}
	}
}
