/*
 * Holds an article with a quantity, a date and a batch number. It also carries error fields and a
 * list of further ArtikelInventur entries.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelInventur : Artikel
    {
        #region Properties

        public double MengeAktuell { get; set; }

        public DateTime Mhd { get; set; }

        public string ChargeNummer { get; set; }

        #region Error Properties

        public string ErrorRessource { get; set; }
        public string ErrorText { get; set; }

        public List<ArtikelInventur> AmbiguousArtikel { get; set; }

        #endregion Error Properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the article values, then takes the quantity, Mhd and batch number from the
        /// booking's info. A null booking or a null ArtikelInfo throws NullReferenceException.
        /// </summary>
        public static ArtikelInventur FromWarenBuchungArtikel(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            var artikel = new ArtikelInventur();
            artikel.AssignValuesFrom(buchungArtikel.Artikel);

            var info = buchungArtikel.ArtikelInfo;
            artikel.MengeAktuell = info.Menge;
            artikel.Mhd = info.Mhd;
            artikel.ChargeNummer = info.Charge;

            return artikel;
        }

        #endregion Methods
    }
}
