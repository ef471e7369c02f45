/*
 * Pick list template with a name and an order key.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenVorlage : KeyObject
    {
        public string Name { get; set; }

        /// <summary>
        /// Starts at -1 rather than 0 when no value is assigned.
        /// </summary>
        public int AnzahlReservierterAuftraege { get; set; } = -1;

        public int AuftragKey { get; set; }
    }
}
