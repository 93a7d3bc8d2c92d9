/*
 * Turns game actions into named analytics events and forwards them to one provider object chosen
 * by name at run time. The constructor builds the provider at once from the configured Android
 * provider name, prefixed with "Velnotia.Analytics.". It also listens to AppModel.OnModelUpdated
 * and rebuilds the provider only when the current instance's type name differs. Most public
 * methods join a prefix constant with their argument. The shop methods often also send the bare
 * prefix, giving an overall count next to the per-item one.
 */
using Velnotia.Core.Dto.Analytics;
using UnityLogger;
using UnityEngine;

namespace Velnotia.Core.Analytics
{
    public class AnalyticsController
    {
        private static readonly ILog Log = LogManager.GetLogger("AnalyticsController");

        private IAnalyticsProvider _anProvider;
        private readonly AnalyticsConfigDto _config;
        private string _providerName;

        /// <summary>
        /// Every tracking method calls _anProvider directly, so construction fails if the
        /// configured name does not resolve to a provider type.
        /// </summary>
        public AnalyticsController(AnalyticsConfigDto configDto)
        {
            _config = configDto;
            CreateAnalyticsProvider();
            AppModel.OnModelUpdated += UpdateAnalyticsProvider;
        }

        public void SetUserLevel(int level)
        {
            _anProvider.TrackUserLevel(level);
        }
        public void TrackPlayerEvent(string eventName)
        {
            // Prefixes are joined with no separator beyond their own underscores:
            // TrackPlayerEvent("jump") sends "player_jump".
            _anProvider.TrackEvent(PLAYER + eventName);
        }
        public void CraftItem(string itemName, bool isLearned = false)
        {
            // A learned recipe goes under "craftL_" and anything else under "craft_", so crafting
            // a Sword gives "craft_Sword".
            _anProvider.TrackEvent((isLearned ? CRAFT_LEARN : CRAFT) + itemName);
        }
        public void PlaceObject(string objectName)
        {
            _anProvider.TrackEvent(BUILDING + objectName);
        }

        public void Shop(bool open)
        {
            // Sends "shopOpen" or "shopClose".
            _anProvider.TrackEvent(SHOP + (open ? "Open" : "Close"));
        }
        /// <summary>
        /// Paid purchases also send the bare prefix event, giving one overall count plus a
        /// per-item event; free rewards (isFreeReward) send only the per-item one.
        /// </summary>
        public void PurchasedShopItem(string itemName, bool isFreeReward = false)
        {
            if (!isFreeReward)
                _anProvider.TrackEvent(SHOP_PURCHASE);
            _anProvider.TrackEvent(SHOP_PURCHASE + itemName);
        }
        public void StartBuyShopItem(string itemName, bool isFreeReward = false)
        {
            if (!isFreeReward)
                _anProvider.TrackEvent(SHOP_START);
            _anProvider.TrackEvent(SHOP_START  + itemName);
        }
        public void ProceedBuyShopItem(string itemName, bool isFreeReward = false)
        {
            if (!isFreeReward)
                _anProvider.TrackEvent(SHOP_PROCEED);
            _anProvider.TrackEvent(SHOP_PROCEED + itemName);
        }
        public void FailedBuyShopItem(string itemName, string reason, bool isFreeReward = false)
        {
            // Unlike the other shop methods, the paid-path aggregate event still carries the
            // reason. The per-item event joins item and reason directly, so item Sword with reason
            // NoMoney gives "shopFailNoMoney" and "shopFailSwordNoMoney".
            if (!isFreeReward)
                _anProvider.TrackEvent(SHOP_FAIL + reason);
            _anProvider.TrackEvent(SHOP_FAIL + itemName + reason);
        }
        public void RetryBuyShopItem(string itemName)
        {
            // Retry, retry-proceed and purchase-more have no free-reward flag and always send both
            // the aggregate and the per-item event.
            _anProvider.TrackEvent(SHOP_RETRY);
            _anProvider.TrackEvent(SHOP_RETRY + itemName);
        }
        public void ProceedRetryBuyShopItem(string itemName)
        {
            _anProvider.TrackEvent(SHOP_RETRY_PROCEED);
            _anProvider.TrackEvent(SHOP_RETRY_PROCEED + itemName);
        }
        public void PurchaseMore(string itemName)
        {
            _anProvider.TrackEvent(SHOP_MORE);
            _anProvider.TrackEvent(SHOP_MORE + itemName);
        }
        public void TutorialStep(int id)
        {
            // Step id 3 becomes "Tutorial3", and the Ok variant below gives "TutorialOk3".
            _anProvider.TrackEvent(TUTORIAL + id);
        }
        public void TutorialStepOk(int id)
        {
            _anProvider.TrackEvent(TUTORIAL_OK + id);
        }
        public void TutorialSkip()
        {
            _anProvider.TrackEvent(TUTORIAL_SKIP);
        }
        public void TakeFromInbox()
        {
            _anProvider.TrackEvent(INBOX_TAKE);
        }

        public void RateUs(string window)
        {
            _anProvider.TrackEvent(RATE_US + window);
        }
        
        public void RateUsShow()
        {
            // This and the later fixed-name events pass string literals instead of the constants
            // below.
            _anProvider.TrackEvent("rateUsShow");
        }
        public void RateUsCancel()
        {
            _anProvider.TrackEvent("rateUsCancel");
        }
        
        public void RewardShow()
        {
            _anProvider.TrackEvent("rewardShow");
        }

        public void Reward()
        {
            _anProvider.TrackEvent("rewardClaim");
        }

        public void DoubleReward()
        {
            _anProvider.TrackEvent("rewardDouble");
        }

        public void CrossPromoClick(string clickUrl)
        {
            // The click URL itself becomes part of the event name, appended straight after
            // "CrossPromo".
            _anProvider.TrackEvent(CROSSPROMO + clickUrl);
        }

        public void CrossPromoDeclined()
        {
            _anProvider.TrackEvent("CrossPromodeclined");
        }
        

        public void StartIntro()
        {
            _anProvider.TrackEvent("IntroStart");
        }
        public void StartSkipableIntro()
        {
            _anProvider.TrackEvent("IntroStartSkipable");
        }
        public void SkipIntro()
        {
            _anProvider.TrackEvent("IntroSkip");
        }
        public void FinishIntro()
        {
            _anProvider.TrackEvent("IntroFinish");
        }

        public void CrossPromoShown(string campaignId)
        {
            // Unlike the other prefixed events, the name keeps a colon and a space before the
            // campaign id.
            _anProvider.TrackEvent("CrossPromoshown: " + campaignId);
        }

        private void UpdateAnalyticsProvider()
        {
            // Compares the live instance's full type name with the name built from _providerName.
            // On a match the existing provider is kept and not re-initialised.
            if (_anProvider != null && _anProvider.GetType().ToString() == AnProviderType)
            {
                return;
            }
            CreateAnalyticsProvider();
        }
        private void CreateAnalyticsProvider()
        {
            _providerName = GetProviderForPlatform();
            // Type.GetType with a name that has no assembly part finds only types in the calling
            // assembly or the core library. A null type makes Activator.CreateInstance throw, and
            // a type that does not implement IAnalyticsProvider fails the cast. The type also
            // needs a public parameterless constructor.
            _anProvider = (IAnalyticsProvider)System.Activator.CreateInstance(System.Type.GetType(AnProviderType));
            _anProvider.Init();
        }

        private string GetProviderForPlatform()
        {
            // Only the Android provider name is read, whatever the running platform.
            return _config.ProvidersManager.CurrentProviderAndroid;
        }
        
        private string AnProviderType
        {
            get { return "Velnotia.Analytics." + _providerName; }
        }

        private const string PLAYER = "player_";
        private const string CRAFT_LEARN = "craftL_";
        private const string CRAFT = "craft_";
        private const string BUILDING = "build_";
        private const string RATE_US = "rateUs";
        private const string REWARD = "reward";
        private const string CROSSPROMO = "CrossPromo";
        private const string INTRO = "Intro";
        
        private const string SHOP = "shop";
        private const string SHOP_START = "shopStart";
        private const string SHOP_PROCEED = "shopProceed";
        private const string SHOP_FAIL = "shopFail";
        private const string SHOP_RETRY = "shopRerty";
        private const string SHOP_RETRY_PROCEED = "shopRertyProceed";
        private const string SHOP_PURCHASE = "shopPurchase";
        private const string SHOP_MORE = "shopMore";
        
        private const string TUTORIAL_SKIP = "TutorialSkip";
        private const string TUTORIAL_OK = "TutorialOk";
        private const string TUTORIAL = "Tutorial";
        private const string INBOX_TAKE = "InboxTake";
        
    }
}
