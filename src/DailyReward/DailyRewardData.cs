using System.Collections.Generic;
using Assets.Scripts.MVVM.Contexts;
using UnityEngine;

namespace DailyReward
{
    /// <summary>
    /// The daily rewards in streak order, loaded from the DailyRewardData resource.
    /// </summary>
    [CreateAssetMenu(fileName = "DailyRewardData", menuName = "Scriptables/Daily reward data")]
    public class DailyRewardData : ScriptableObject
    {
        public List<DailyRewardContext.DailyRewardItem> DailyRewards;
    }
}
