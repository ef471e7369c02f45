/*
 * Carries a pick list key together with its box-filling positions.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenDaten
    {
        public int PicklisteKey { get; set; }

        public List<BoxenFuellenPosition> Positionen { get; set; }
    }
}
