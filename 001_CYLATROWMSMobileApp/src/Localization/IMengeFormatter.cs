/*
 * Formats a double Menge alone, or a pair of mengeAktuell and mengeAufPickliste.
 */
namespace CYLATRO.WMS.MobileApp.Localization
{
    public interface IMengeFormatter : ILocaleContainer
    {
        string FormatMenge(double menge);
        string FormatMengeAufPlatz(double mengeAktuell, double mengeAufPickliste);
    }
}
