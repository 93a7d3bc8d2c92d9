using System.Collections.Generic;
using Velnotia;
using UnityEngine;
using UltimateSurvival;
using System.Collections;

namespace Velnotia
{
    public class AnimalEnabler : MonoBehaviour
    {
        private static UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("AnimalEnabler");

        private const float EnableDistance = 75f;
        private const float DisableDistance = 82f;
        
        private static AnimalEnabler _instance;

        private readonly List<GameObject> _trackedAnimals = new List<GameObject>();
        
        public static AnimalEnabler I
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<AnimalEnabler>();
                    if (_instance == null)
                    {
                        _instance = new GameObject { name = "AnimalEnabler" }.AddComponent<AnimalEnabler>();
                    }
                }
                return _instance;
            }
        }

        void Awake()
        {
            if(_instance != null && _instance != this)
            {
                Destroy(this);
                Log.ErrF("Copy destroyed, object {0}", name);
                return;
            }
            StartCoroutine(CheckRoutine());
        }

        IEnumerator CheckRoutine()
        {
            // One WaitForSeconds is reused for every half-second pause.
            var wait = new WaitForSeconds(0.5f);
            while (true)
            {
                yield return wait;
                CheckAnimals();
            }
        }

        void CheckAnimals()
        {
            var playerTransform = GameController.LocalPlayer.transform;
            // The list allows duplicates, and Remove takes out one occurrence at a time.
            foreach(var item in _trackedAnimals)
            {
                var dist = Vector3.Distance(item.transform.position, playerTransform.position);
                // Example: an animal 80 units away keeps its current state, 90 units deactivates
                // it, and 70 units activates it.
                if(dist > DisableDistance && item.activeSelf)
                {
                    item.SetActive(false);
                }
                else if(dist < EnableDistance && !item.activeSelf)
                {
                    item.SetActive(true);
                }
            }
        }

        public void StartTracking(GameObject g)
        {
            _trackedAnimals.Add(g);
        }

        public void StopTracking(GameObject g)
        {
            _trackedAnimals.Remove(g);
        }
    }
}
