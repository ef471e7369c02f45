/*
 * Order entry in picking: order number plus Firma, Vorname and Name strings, on top of the
 * inherited key.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PickBestellung : KeyObject
    {
        public string BestellNr { get; set; }

        public string Firma { get; set; }

        public string Vorname { get; set; }

        public string Name { get; set; }
    }
}
