/*
 * None is 0, so it is the value of a default-initialized field.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public enum PickArtikelFehlmengenHandling
    {
        None = 0,
        NeuReservieren = 1,
        NichtReservieren = 2,
        AnderesMhdCharge = 3
    }
}
