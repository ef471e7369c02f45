/*
 * Ascending or descending, stored as NachschubSortierungReihenfolge in ISettingsData.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum SortDirection
    {
        ASC = 0,
        DESC = 1
    }
}
