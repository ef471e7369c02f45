/*
 * Pick list position for in-memory use that also carries a priority and its BestellungForFake.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPositionForFake : PicklistenPosition
    {
        public int Prio { get; set; }

        public BestellungForFake Bestellung { get; set; }
    }
}
