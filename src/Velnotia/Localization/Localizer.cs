using I2.Loc;

namespace Velnotia.Localization
{
    public static class Localizer
    {
        /// <summary>
        /// The term's text in the current language, or the term itself when it has none.
        /// </summary>
        public static string Localize(string term)
        {
            return LocalizationManager.GetTranslation(term) ?? term;
        }
    }
}
