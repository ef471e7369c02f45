/*
 * Inventur states with gapped values that rise from 1 to 100.
 */
namespace CYLATRO.WMS.MobileApp.Model.Inventur
{
    public enum InventurStatus
    {
        Angelegt = 1,
        Bearbeitung = 30,
        Gezaehlt = 70,
        Abgeschlossen = 100
    }
}
