/*
 * Two modes, Frei (0) and Konfiguriert (1), valued by declaration order.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public enum NachschubSelectArtikelMode
    {
        Frei,
        Konfiguriert
    }
}
