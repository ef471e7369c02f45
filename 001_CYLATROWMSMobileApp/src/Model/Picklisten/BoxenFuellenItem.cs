/*
 * Article type used when filling boxes, built from a BoxenFuellenPosition.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenItem : Artikel.Artikel
    {
        /// <summary>
        /// Copies both quantities, Mhd, Charge and Einheit from the position and keeps a reference
        /// to the position itself. It then calls AssignValuesFrom with the position's article.
        /// Order and box place data are not copied; they stay reachable through Position.
        /// </summary>
        public static BoxenFuellenItem FromBoxenFuellenPosition(
            BoxenFuellenPosition position)
        {
            var result = new BoxenFuellenItem
            {
                MengePickwagen = position.MengePickwagen,
                MengeBox = position.MengeBox,
                Mhd = position.Mhd,
                Charge = position.Charge,
                Einheit = position.Einheit,
                Position = position
            };

            result.AssignValuesFrom(position.Artikel);

            return result;
        }

        public double MengePickwagen { get; set; }

        public double MengeBox { get; set; }

        public DateTime Mhd { get; set; }

        public string Charge { get; set; }

        public string Einheit { get; set; }

        public BoxenFuellenPosition Position { get; set; }
    }
}
