/*
 * Row of the position overview: pick quantity, storage place name, article number and status.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPosInUebersicht : ObservableObject
    {
        public double PickMenge { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public string ArtikelNummer { get; set; }

        public PicklistenPositionStatus Status { get; set; }
    }
}
