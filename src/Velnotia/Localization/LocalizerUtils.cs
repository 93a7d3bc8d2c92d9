/*
 * Builds localization keys by appending fixed suffixes to a base name and resolves them through
 * Localizer.Localize. GetName goes through GetItemKeys, so item names and the key struct always
 * use the same suffix.
 */
using TMPro;

namespace Velnotia.Localization
{
    /// <summary>
    /// Key conventions: a name is localized under name + "NameKey", its title and description
    /// under name + "TitleKey" and name + "DescKey".
    /// </summary>
    public static class LocalizerUtils
    {
        public struct TitleDesc
        {
            public string Title;
            public string Desc;
        }

        public struct ItemKeys
        {
            public string NameKey;
            public string DescriptionKey;
        }

        public static TitleDesc GetTitleAndDesc(string name)
        {
            return new TitleDesc
            {
                Title = Localizer.Localize(name + "TitleKey"),
                Desc = Localizer.Localize(name + "DescKey"),
            };
        }

        /// <summary>
        /// Builds keys without resolving them. DescriptionKey is the same string that
        /// GetTitleAndDesc looks up for Desc: "Axe" gives "AxeNameKey" and "AxeDescKey".
        /// </summary>
        public static ItemKeys GetItemKeys(string itemName)
        {
            return new ItemKeys
            {
                NameKey = itemName + "NameKey",
                DescriptionKey = itemName + "DescKey",
            };
        }

        public static string GetName(string name)
        {
            return Localizer.Localize(GetItemKeys(name).NameKey);
        }

        /// <summary>
        /// Extension method that sets the label's text to the localized term. The term is passed on
        /// as given, with no suffix added.
        /// </summary>
        public static void Localize(this TextMeshProUGUI text, string term)
        {
            text.text = Localizer.Localize(term);
        }
    }
}
