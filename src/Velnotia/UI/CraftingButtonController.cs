/*
 * Keeps the crafting button's badge showing CraftingUIController's count of unlearned recipes, and
 * refreshes it whenever learn points change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Velnotia.UI;
using Velnotia.Core;
using Velnotia.Storage;

namespace Velnotia.UI {
    public class CraftingButtonController : MonoBehaviour {

        [SerializeField]
        private BadgeController _badge = null;

        private IEnumerator Start() {
            // Subscribing and the first refresh wait until the end of the frame, and the refresh
            // reads CraftingUIController.I, which must be set by then.
            yield return new WaitForEndOfFrame();
            RpgData.LearnPoints.AddChangeListener(OnLearnPointsChanged);
            OnLearnPointsChanged();
        }

        private void OnDestroy() {
            RpgData.LearnPoints.RemoveChangeListener(OnLearnPointsChanged);
        }

        private void OnLearnPointsChanged() {
            _badge.UpdateValue(CraftingUIController.I.UnlearnedRecipesCount);
        }

    }
}
