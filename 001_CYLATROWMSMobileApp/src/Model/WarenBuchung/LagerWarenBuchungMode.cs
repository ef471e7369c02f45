/*
 * No explicit values, so Direkt is 0 and Streckenlager is 1.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public enum LagerWarenBuchungMode
    {
        Direkt,
        Streckenlager
    }
}
