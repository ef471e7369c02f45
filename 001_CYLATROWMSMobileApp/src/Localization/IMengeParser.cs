namespace CYLATRO.WMS.MobileApp.Localization
{
    /// <summary>
    /// Parses quantities typed in the number format of Locale.
    /// </summary>
    public interface IMengeParser : ILocaleContainer
    {
        /// <summary>
        /// acceptes an positiv or negativ integer or floating point number
        /// </summary>
        double ParseMenge(string menge);
    }
}
