/*
 * Sort key for Nachschub lists, stored in ISettingsData.NachschubSortierung.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum NachschubSortierung
    {
        MengeUmzulagern = 0,
        Lagerplatzsortierung = 1
    }
}
