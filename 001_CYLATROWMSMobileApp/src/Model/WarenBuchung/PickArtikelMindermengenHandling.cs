/*
 * The values skip 3, so Ueberspringen is 4; None is the default 0.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public enum PickArtikelMindermengenHandling
    {
        None = 0,
        NichtAusbuchen = 1,
        Ausbuchen = 2,
        Ueberspringen = 4

    }
}
