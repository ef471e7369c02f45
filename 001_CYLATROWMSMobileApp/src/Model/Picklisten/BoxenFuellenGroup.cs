/*
 * Holds BoxenFuellenItem entries together with one order's key and number, one box place's key and
 * name, and two quantities, MengePickwagen and MengeBox.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenGroup
    {
        public double MengePickwagen { get; set; }

        public double MengeBox { get; set; }

        public int BestellungKey { get; set; }

        public string BestellNr { get; set; }

        public int BoxPlatzKey { get; set; }

        public string BoxPlatzName { get; set; }

        public List<BoxenFuellenItem> Items { get; set; }
    }
}
