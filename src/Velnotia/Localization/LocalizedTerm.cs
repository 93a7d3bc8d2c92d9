namespace Velnotia.Localization
{
    /// <summary>
    /// One language's text of a term that comes with downloaded data, e.g. a cross promo campaign.
    /// </summary>
    public class LocalizedTerm
    {
        public string Language;
        public string Text;
    }
}
