using System.Collections.Generic;
using System.Linq;
using I2.Loc;

namespace Velnotia.Localization
{
    /// <summary>
    /// Keeps the terms that arrive with data and puts them into the localization source.
    /// </summary>
    public static class LocalizerHelper
    {
        private static readonly Dictionary<string, List<LocalizedTerm>> _dataTerms = new Dictionary<string, List<LocalizedTerm>>();

        public static void AddDataTerms(string key, List<LocalizedTerm> terms)
        {
            _dataTerms[key] = terms;
        }

        /// <summary>
        /// Adds every data term for each known language (null where the data has no text for it)
        /// and relocalizes what listens.
        /// </summary>
        public static void GenerateLocalization()
        {
            var languages = LocalizationManager.GetAllLanguages();
            foreach (var term in _dataTerms)
            {
                var texts = languages.Select(lang => term.Value.FirstOrDefault(x => x.Language == lang)?.Text).ToArray();
                LocalizationManager.AddTerm(term.Key, texts);
            }
            LocalizationManager.LocalizeAll();
        }
    }
}
