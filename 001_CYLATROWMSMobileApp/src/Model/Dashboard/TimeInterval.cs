/*
 * The values are explicit and not consecutive; renumbering changes what stored or sent integers
 * map to.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public enum TimeInterval
    {
        Month = 3,
        Day = 5,
        Hour = 6,
    }
}
