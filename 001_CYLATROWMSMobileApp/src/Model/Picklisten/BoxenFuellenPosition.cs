/*
 * One line of a box-filling job: the article with its storage entries, the quantities
 * MengePickwagen and MengeBox, Mhd, Charge and Einheit, and the order and box place it belongs to.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenPosition
    {
        public double MengePickwagen { get; set; }

        public double MengeBox { get; set; }

        public Artikel.Artikel Artikel { get; set; }

        public List<ArtikelSpeicherMitFaktor> ArtikelSpeicherList { get; set; }

        public DateTime Mhd { get; set; }

        public string Charge { get; set; }

        public string Einheit { get; set; }

        public int BestellungKey { get; set; }

        public string BestellNr { get; set; }

        public int BoxPlatzKey { get; set; }

        public string BoxPlatzName { get; set; }
    }
}
