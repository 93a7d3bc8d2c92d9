using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.Core
{
    /// <summary>
    /// Runs coroutines for code that has no live MonoBehaviour of its own, on a hidden object that
    /// survives scene loads, and starts routines queued from other threads on the main thread.
    /// </summary>
    public class CoroutineLauncher : MonoBehaviour
    {
        private static CoroutineLauncher _instance;

        private readonly Queue<IEnumerator> _mainThreadQueue = new Queue<IEnumerator>();

        public static CoroutineLauncher Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("CoroutineLauncher").AddComponent<CoroutineLauncher>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// An instance made elsewhere (e.g. through MonoSingleton) becomes the shared one too.
        /// </summary>
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            DontDestroyOnLoad(gameObject);
        }

        public static Coroutine Start(IEnumerator routine)
        {
            return Instance.StartCoroutine(routine);
        }

        public void EnqueueToMainThread(IEnumerator routine)
        {
            lock (_mainThreadQueue)
            {
                _mainThreadQueue.Enqueue(routine);
            }
        }

        private void Update()
        {
            lock (_mainThreadQueue)
            {
                while (_mainThreadQueue.Count > 0)
                {
                    StartCoroutine(_mainThreadQueue.Dequeue());
                }
            }
        }
    }
}
