/*
 * Fetches a cross-promotion descriptor as JSON and, when the campaign is enabled and its target
 * app is not installed, shows a promo window for that app or for an external link. Awake keeps one
 * persistent instance and starts the download. HandleResponse parses the descriptor, registers its
 * localized terms, saves the icon to disk, then fills in and activates the window unless the
 * target was already visited. The static AdShown flag is set when a request starts and cleared
 * only when it fails, so later instances skip the request. A button click marks the target as
 * visited in local storage, opens it and destroys the controller.
 */
using System.Collections;
using System.Collections.Generic;
using static Velnotia.Core.AppModel;
using Velnotia.Localization;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.CrossPromo
{
    public class CrossPromoController : MonoBehaviour
    {
        private static readonly ILog Log;
        public GameObject PromoWindow;
        public Button PlayBtn;
        public Button OkBtn;
        public Image PromoImage;
        public Image FrameImage;
        public TextMeshProUGUI NewText;
        public TextMeshProUGUI PlayBtnText;
        /// <summary>
        /// Shared by every instance and set for the rest of the process once a request starts.
        /// After a failed download it goes back to false so a later instance can try again.
        /// </summary>
        public static bool AdShown;

        /// <summary>
        /// The one live instance. Any later copy destroys itself in Awake.
        /// </summary>
        private static CrossPromoController I;

        static CrossPromoController()
        {
            Log = LogManager.GetLogger("CrossPromoController");
            Log.Level = LogLevel.Debug;
        }

        private void Awake()
        {
            // A duplicate, such as one placed in a scene that is loaded again, removes its own
            // GameObject and keeps the first instance.
            if (I != null && I != this)
            {
                Destroy(gameObject);
                return;
            }
            I = this;
            // DontDestroyOnLoad only applies to root GameObjects, so the object is detached from
            // any parent first.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
                
            if (!AdShown)
                StartCoroutine(DownloadJsonDescriptor());
        }
        
        private IEnumerator DownloadJsonDescriptor()
        {
            // Setting the flag before the request stops a second instance, created while this
            // download is still running, from starting another request.
            AdShown = true;
            string url = Api.CrossPromoUrl;
            
            var www = new WWW(url);
            yield return www;
            
            if (www.error != null)
            {
                AdShown = false;
                Log.ErrF("CrossPromo: WWW error: {0}", www.error);
                Destroy(gameObject);
                yield break;
            }

            // Waiting on the nested coroutine keeps everything inside this object's lifetime. If
            // the object is destroyed, both coroutines stop.
            yield return StartCoroutine(HandleResponse(www.text));
        }

        /// <summary>
        /// Records the decline for analytics and removes the object after a 0.2 second delay.
        /// </summary>
        public void CloseWindow()
        {
            AnController.CrossPromoDeclined();
            Destroy(gameObject, 0.2f);
        }

        private IEnumerator HandleResponse(string responseJson)
        {
            // Localization runs before any check, so the terms are registered even when no window
            // is shown. That matters because the button label is later localized with the same
            // key.
            CrossPromoDescriptor descriptor = JsonConvert.DeserializeObject<CrossPromoDescriptor>(responseJson);
            AddNewLocalization(descriptor);
            // Both tests must pass. An installed app or a disabled campaign goes to the else
            // branch, which destroys the controller.
            if (!IsAppInstalled(descriptor.App.Id) && descriptor.IsEnabled)
            {
                string imageUrl = descriptor.App.IconUrl;
               
                var requestIconCoroutine = new CoroutineWithData(this, downloadImage(imageUrl));
                yield return requestIconCoroutine.coroutine;
               
                // The cast depends on downloadImage yielding a bool as its last value. If the icon
                // fails, the object is kept alive with the window still hidden.
                bool iconReceived = (bool) requestIconCoroutine.result;
                if (!iconReceived)
                {
                    Log.Err("CrossPromo: Failded to load image");
                }
                else
                {
                    // The visited key depends on ExternalLink. It is ExternalUrl when ExternalLink
                    // is true and App.Id otherwise, which matches the id that getBtnAction passes
                    // to SetVisited.
                    if (!descriptor.ExternalLink && HasVisited(descriptor.App.Id))
                    {
                        Destroy(gameObject);
                        yield break;
                    }
                    else if (descriptor.ExternalLink && HasVisited(descriptor.ExternalUrl))
                    {
                        Destroy(gameObject);
                        yield break;
                    }
                    else
                    {
                        UnityEngine.Events.UnityAction btnAction = getBtnAction(descriptor);

                        PromoWindow.SetActive(true);
                        AnController.CrossPromoShown(descriptor.CampaignId);

                        // Both buttons share one action, so either one opens the target and closes
                        // the window.
                        PlayBtn.onClick.AddListener(btnAction);
                        OkBtn.onClick.AddListener(btnAction);

                        PromoImage.sprite = Utils.GetPromoSprite();
                        FrameImage.color = descriptor.FrameColor;
                        NewText.color = descriptor.NewTextColor;
                        PlayBtn.image.color = descriptor.PlayBtnColor;
                        PlayBtnText.color = descriptor.PlayBtnTextColor;
                        
                        // A localization key takes priority. ButtonText is used only when that key
                        // is null or empty.
                        if (!string.IsNullOrEmpty(descriptor.LocalizationKey)) {
                            PlayBtnText.Localize(descriptor.LocalizationKey);
                        } else {
                            PlayBtnText.text = descriptor.ButtonText;
                        }
                    }
                }
               
            }
            else
            {
                Destroy(gameObject);
            }

            yield return null;
        }

        /// <summary>
        /// Each key is added only when it is non-empty. GenerateLocalization runs every time, even
        /// when neither key was added.
        /// </summary>
        private static void AddNewLocalization(CrossPromoDescriptor result) {
            if (!string.IsNullOrEmpty(result.LocalizationKey)) {
                LocalizerHelper.AddDataTerms(result.LocalizationKey, result.LocalizedTitles);
            }

            if (!string.IsNullOrEmpty(result.App.LocalizationKey)) {
                LocalizerHelper.AddDataTerms(result.App.LocalizationKey, result.App.LocalizedTitles);
            }
            
            LocalizerHelper.GenerateLocalization();
        }
        
        /// <summary>
        /// The promoted app as given in the descriptor's App object. Id is passed both to the
        /// Android install check and to the market.
        /// </summary>
        private class AppItem
        {
            [JsonProperty("LocalizationKey")]
            public string LocalizationKey;
            [JsonProperty("AppTitle")]
            public string AppTitle;
            [JsonProperty("IconUrl")]
            public string IconUrl;
            [JsonProperty("Id")]
            public string Id;
            [JsonProperty("Utm")]
            public string Utm;
            
            [JsonProperty("LocalizedTitle")]
            public List<LocalizedTerm> LocalizedTitles = new List<LocalizedTerm>();

            public override string ToString() {
                return $"LocalizationKey: {LocalizationKey}, LocalizedTitles: {LocalizedTitles}, AppTitle: {AppTitle}, IconUrl {IconUrl}, Id: {Id}";
            }
        }
        
        /// <summary>
        /// Fields map one-to-one onto the descriptor's JSON keys. The four colors arrive as hex
        /// strings and are exposed as Color through the properties below.
        /// </summary>
        private class CrossPromoDescriptor
        {
            [JsonProperty("CampaignId")]
            public string CampaignId;
            [JsonProperty("IsEnabled")]
            public bool IsEnabled;
            [JsonProperty("ExternalLink")]
            public bool ExternalLink;
            [JsonProperty("ExternalUrl")]
            public string ExternalUrl;
            
            [JsonProperty("ButtonText")]
            public string ButtonText;
            [JsonProperty("FrameColor")]
            public string _frameColor;
            [JsonProperty("NewTextColor")]
            public string _newTextColor;
            [JsonProperty("PlayBtnColor")]
            public string _playBtnColor;
            [JsonProperty("PlayBtnTextColor")]
            public string _playBtnTextColor;
            
            [JsonProperty("LocalizationKey")]
            public string LocalizationKey;
            [JsonProperty("App")]
            public AppItem App;
            [JsonProperty("LocalizedTitle")]
            public List<LocalizedTerm> LocalizedTitles = new List<LocalizedTerm>();

            // use colors as UnityEngine.Color objects
            [JsonIgnore]
            public Color FrameColor { get { return Utils.HexStrToColor(_frameColor); } }
            /// <summary>
            /// Each read converts the string again. Nothing is cached.
            /// </summary>
            [JsonIgnore]
            public Color NewTextColor { get { return Utils.HexStrToColor(_newTextColor); } }
            [JsonIgnore]
            public Color PlayBtnColor { get { return Utils.HexStrToColor(_playBtnColor); } }
            [JsonIgnore]
            public Color PlayBtnTextColor { get { return Utils.HexStrToColor(_playBtnTextColor); } }
        }
        
        /// <summary>
        /// Runs a target enumerator as a coroutine and keeps the most recently yielded value in
        /// result. For downloadImage it yields the WWW object and then true, so result ends as
        /// true.
        /// </summary>
        private class CoroutineWithData 
        {
            public object result;
            private IEnumerator target;
            public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
            {
                this.target = target;
                this.coroutine = owner.StartCoroutine(Run());
            }
            public Coroutine coroutine { get; private set; }
            private IEnumerator Run()
            {
                while (target.MoveNext())
                {
                    result = target.Current;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Yields the request until it finishes, then yields false on an error or true once the
        /// bytes are written. The caller reads that last value.
        /// </summary>
        private IEnumerator downloadImage(string url)
        {
            var www = new WWW(url);
            
            yield return www;
            if (www.error != null)
            {
                Log.ErrF("CrossPromo: WWW error: {0}", www.error);
                yield return false;
                yield break;
            }
            // The icon bytes overwrite whatever file is at Utils.GetImagePath().
            System.IO.File.WriteAllBytes(Utils.GetImagePath(), www.bytes);
            yield return true;
        }

        private bool HasVisited(string id)
        {
            // Stored as an int flag under "velnotia_crosspromo_" plus the id, for example
            // "velnotia_crosspromo_" + "abc" gives "velnotia_crosspromo_abc". A value of 1 means
            // visited, and a missing key reads as 0.
            return Storage.LocalStorage.GetInt("velnotia_crosspromo_" + id, 0) == 1;
        }

        /// <summary>
        /// Writes the same prefixed key that HasVisited reads, so a target that has been clicked is
        /// never shown again on this device.
        /// </summary>
        private void SetVisited(string id)
        {
            Storage.LocalStorage.SetInt("velnotia_crosspromo_" + id, 1);
        }

        /// <summary>
        /// Destroys the promo image's texture, the window and the controller's own GameObject.
        /// </summary>
        public void WindowClosed()
        {
            Destroy(PromoImage.mainTexture);
            Destroy(PromoWindow);
            Destroy(gameObject);
        }

        /// <summary>
        /// The closure captures the descriptor, so each listener acts on the campaign it was built
        /// for.
        /// </summary>
        private UnityEngine.Events.UnityAction getBtnAction(CrossPromoDescriptor descriptor)
        {
            return () =>
            {
                if (descriptor.ExternalLink)
                {
                    // For external links the URL itself is the visited key and the analytics id,
                    // and App.Id is not used.
                    Application.OpenURL(descriptor.ExternalUrl);
                    PromoWindow.SetActive(false);
                    SetVisited(descriptor.ExternalUrl);
                    AnController.CrossPromoClick(descriptor.ExternalUrl);
                    WindowClosed();
                    return;
                }

                AnController.CrossPromoClick(descriptor.App.Id);
                SetVisited(descriptor.App.Id);

                Core.Utils.SocialUtils.OpenAppInMarket(descriptor.App.Id);
                PromoWindow.SetActive(false);
                WindowClosed();
            };
        }

        /// <summary>
        /// Uses the Android UnityPlayer activity to ask the PackageManager for a launch intent. A
        /// non-null intent counts as installed.
        /// </summary>
        public bool IsAppInstalled(string bundleID)
        {
            var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            var packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
            return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID) != null;
        }
    }
}
