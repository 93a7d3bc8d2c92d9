/*
 * Hides an entity that is not destroyed on death, then restores it at full health after
 * m_RespawnTime seconds, or after 10 with the quick-respawn dev feature.
 */
using System.Collections;
using Velnotia.Core;
using Velnotia.Core.DevMode;
using UnityEngine;

namespace UltimateSurvival
{
    public class RespawnableEntityDeathHandler : EntityDeathHandler
    {
        [SerializeField] private float m_RespawnTime;

        protected override void On_Death()
        {
            base.On_Death();
            if (!m_destroyOnDeath)
            {
                gameObject.active = false;
                // Started on the CoroutineLauncher singleton, since Unity runs no coroutines on
                // this now inactive object.
                MonoSingleton<CoroutineLauncher>.Instance.StartCoroutine(RespawnObject());
            }
        }

        IEnumerator RespawnObject()
        {
            yield return new WaitForSeconds(DevModeController.IsFeatureEnabled(DevModeFeature.QuickResourcesRespawn)
                ? 10
                : m_RespawnTime);
            Entity.Health.Current = Entity.Health.MaxHealth;
            gameObject.active = true;
        }
    }
}
