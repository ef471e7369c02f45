/*
 * Turns a Lagerplatz name into text for speech output, next to its Locale.
 */
namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface ITextToSpeechFormatter : ILocaleContainer
    {
        string FormatLagerplatz(string name);
    }
}
