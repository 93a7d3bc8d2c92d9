/*
 * First tutorial window, whose click handler either advances into the tutorial or skips it
 * entirely. It also finishes the tutorial when a native ad result arrives.
 */
using static Velnotia.Core.AppModel;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class IntroTutorialWindow : TutorialWindow
    {
        public void OnClick(bool showTutorial) {
            MyAdsManager.Instance.ShowBannerAdsWithArg(eMyAdsTypes.BANNER, "icu0_1");
            // Advancing raises NEXT so the manager opens the next block. Otherwise the skip is
            // reported and FINISH makes the manager tear itself down.
            if(showTutorial)
            {
                print("enter show tutorial job....");
                MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.NATIVE, "icu0_2");
                EventManager.TriggerEvent(TutorialManager.NEXT);
                return;
            }
            AnController.TutorialSkip();
            EventManager.TriggerEvent(TutorialManager.FINISH);
        }

        public void OnAdsResult(eMyAdsTypes adsType, bool result){
            Debug.Log("##################BBBB: " + adsType + ", " + result);
            // Only native ad results end the tutorial, whatever the result flag says.
            if(adsType != eMyAdsTypes.NATIVE)
                return;
            AnController.TutorialSkip();
            EventManager.TriggerEvent(TutorialManager.FINISH);
        }
    }
}
