namespace Velnotia
{
	using System.Collections.Generic;
	using System.IO;
	using UnityEngine;
	using UnityLogger;
	
	/// <summary>
	/// Thin wrapper over Resources.Load that logs missing assets; paths are relative to a Resources
	/// folder.
	/// </summary>
	public class ResourceManager
	{
		private static ILog Log = LogManager.GetLogger("ResourceManager");
		
		private readonly string ScriptablesFolder = "Scriptables";

		private const string PrefabFolder = "Prefabs";
		
		private Dictionary<(string, System.Type), Object> _cache = new Dictionary<(string, System.Type), Object>();

		public T LoadScriptableObject<T>(string resourceName) where T : Object
		{
			// Path.Combine uses the platform separator, unlike ConcatPath below, which always
			// joins with '/'.
			T data = Resources.Load<T>(Path.Combine(ScriptablesFolder, resourceName));
			if (data == null)
			{
				Log.ErrF("Scriptable object not found: {0}", resourceName);
			}

			return data;
		}

		public string LoadTextAsset(string path)
		{
			TextAsset asset = Resources.Load<TextAsset>(path);
			if (asset == null)
			{
				Log.ErrF("Text asset not found: {0}", path);
				return null;
			}

			return asset.text;
		}

		/// <summary>
		/// With cache set, a later call for the same path and type returns the stored object; the
		/// cache holds one entry per type under a path. Failed loads are never cached and return null.
		/// </summary>
		public T Load<T>(string path, bool cache = false) where T : Object
		{
            if (cache && _cache.ContainsKey((path, typeof(T))))
            {
                return (T) _cache[(path, typeof(T))];
            }

		    T asset = Resources.Load<T>(path);
		    if (asset == null)
		    {
                Log.ErrF("Failed to load resousrce {0}", path);
		        return null;
		    }

		    if (cache)
		    {
		        _cache[(path, typeof(T))] = asset;
		    }

		    return asset;
		}

        public T LoadPrefab<T>(string path, bool cache = false) where T : Object
        {
            return Load<T>(ConcatPath(PrefabFolder, path), cache);
        }

	    private string ConcatPath(string a, string b)
	    {
	        return string.Format("{0}/{1}", a, b);
	    }
	}
}
