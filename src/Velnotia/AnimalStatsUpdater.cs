/*
 * Sets up an animal from configuration. It registers the object with AnimalEnabler, waits for the
 * end of the first frame, then looks up the animal entry by the serialized _name and uses it to
 * initialize vitals, AI settings and loot. OnDestroy removes the object from tracking.
 */
using static Velnotia.Core.AppModel;
using Velnotia.Dto.Animal;
using UnityEngine;
using UltimateSurvival;
using UltimateSurvival.AI;
using System.Collections;

namespace Velnotia
{
    public class AnimalStatsUpdater : MonoBehaviour
    {
        [SerializeField]
        private string _name;

        private EntityVitals _animalVitals;
        private AISettings _aiSettings;
        private LootObject _lootObject;

        IEnumerator Start()
        {
            AnimalEnabler.I.StartTracking(gameObject);
            yield return new WaitForEndOfFrame();

            _animalVitals = GetComponent<EntityVitals>();
            _aiSettings = GetComponent<AISettings>();
            // Passing true also finds a LootObject on an inactive child.
            _lootObject = GetComponentInChildren<LootObject>(true);

            var animalDto = GameState.AnimalsConfig.GetAnimalDto(_name);
            _animalVitals.Init(animalDto);
            _aiSettings.Init(animalDto);
            _lootObject.Init(animalDto);
        }

        void OnDestroy()
        {
            AnimalEnabler.I.StopTracking(gameObject);
        }
    }
}
