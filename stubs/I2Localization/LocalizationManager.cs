// Stand-in for I2 Localization (I2.Loc): terms from the "I2Languages" JSON resource, the current language, the Localize component.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string LanguagePrefsKey = "I2 Language";

        private static TermsData _data;

        public static event Action OnLocalizeEvent;

        private class TermsData
        {
            public List<string> Languages = new List<string>();
            public Dictionary<string, string[]> Terms = new Dictionary<string, string[]>();
        }

        // Loaded on first use; a missing resource gives no languages and no terms.
        private static TermsData Data
        {
            get
            {
                if (_data == null)
                {
                    var asset = Resources.Load<TextAsset>("I2Languages");
                    _data = asset != null ? JsonConvert.DeserializeObject<TermsData>(asset.text) : new TermsData();
                }
                return _data;
            }
        }

        // The chosen language is kept in PlayerPrefs; a language the terms do not hold is ignored.
        public static string CurrentLanguage
        {
            get
            {
                var saved = PlayerPrefs.GetString(LanguagePrefsKey, "");
                return Data.Languages.Contains(saved) ? saved : Data.Languages.Count > 0 ? Data.Languages[0] : "";
            }
            set
            {
                if (Data.Languages.Contains(value) && value != CurrentLanguage)
                {
                    PlayerPrefs.SetString(LanguagePrefsKey, value);
                    LocalizeAll();
                }
            }
        }

        public static List<string> GetAllLanguages()
        {
            return new List<string>(Data.Languages);
        }

        // Null when the term or its text in the current language is missing.
        public static string GetTranslation(string term)
        {
            int index = Data.Languages.IndexOf(CurrentLanguage);
            return term != null && index >= 0 && Data.Terms.TryGetValue(term, out var texts) && index < texts.Length
                && !string.IsNullOrEmpty(texts[index]) ? texts[index] : null;
        }

        // Texts in the order of GetAllLanguages; replaces the term if it is there.
        public static void AddTerm(string term, string[] texts)
        {
            Data.Terms[term] = texts;
        }

        public static void LocalizeAll()
        {
            OnLocalizeEvent?.Invoke();
        }
    }

    public class Localize : MonoBehaviour
    {
        private string _term;

        public void SetTerm(string term)
        {
            _term = term;
            OnLocalize();
        }

        private void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        // A term without text leaves the label as it is.
        private void OnLocalize()
        {
            var text = LocalizationManager.GetTranslation(_term);
            var label = GetComponent<TextMeshProUGUI>();
            if (text != null && label != null)
            {
                label.text = text;
            }
        }
    }
}
