// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using System.Collections.Generic;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel
{
    /// <summary>
    /// An article; the other article transfer objects add their quantities to it, the way the
    /// app's article models derive from Artikel.
    /// </summary>
    public class MobileArtikelDto
    {
        public ArtikelKey ArtikelKey { get; set; }

        public string Name { get; set; }

        public string Nummer { get; set; }

        public string Barcode { get; set; }

        public MobileImageDto Bild { get; set; }

        public bool IsChargeArtikel { get; set; }

        public bool IsMhdArtikel { get; set; }

        public bool Aktiv { get; set; }

        public bool IsTeilbar { get; set; }

        public double Faktor { get; set; }

        public bool IsSeriennummerverfolgung { get; set; }

        public bool IsLagerArtikel { get; set; }
    }

    /// <summary>
    /// One stock row of an article on a place (one best-before date and batch).
    /// </summary>
    public class MobileArtikelAufWarenLagerPlatzItem : MobileArtikelDto
    {
        public double MengeAktuell { get; set; }

        public double MengeAufPickliste { get; set; }

        public DateTime Mhd { get; set; }

        public string ChargeNummer { get; set; }
    }

    public class MobileArtikelWithLagerbestandInfoDto : MobileArtikelAufWarenLagerPlatzItem
    {
        public List<MobileArtikelWithLagerbestandInfoDto> MhdChargen { get; set; }
    }

    public class MobileArtikelWithZustandAufWarenLagerPlatzItem : MobileArtikelWithLagerbestandInfoDto
    {
        public MobileZustandDto ArtikelZustand { get; set; }

        public int RetourePosition { get; set; }

        public string RetoureNummer { get; set; }

        public string GrundKommentar { get; set; }

        public string ZustandKommentar { get; set; }
    }

    public class MobileArtikelAufNachschubliste : MobileArtikelWithLagerbestandInfoDto
    {
        public double MengeAufLagerplatz { get; set; }

        public double Menge { get; set; }

        public string WarenlagerPlatzName { get; set; }

        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }
    }

    public class MobileArtikelFromBestellungDto : MobileArtikelDto
    {
        public double Menge { get; set; }

        public double MengeGeliefert { get; set; }
    }

    public class MobileArtikelInBox : MobileArtikelDto
    {
        public double MengeAktuell { get; set; }

        public double MengeInsgesammt { get; set; }
    }

    public class MobileArtikelInventurDto : MobileArtikelDto
    {
        public double MengeAktuell { get; set; }

        public DateTime Mhd { get; set; }

        public string ChargeNummer { get; set; }

        public string ErrorRessource { get; set; }

        public string ErrorText { get; set; }

        public List<MobileArtikelInventurDto> AmbiguousArtikel { get; set; }
    }

    public class MobileArtikelWarehousedDto : MobileArtikelDto
    {
        public double MengeAktuell { get; set; }

        public string LagerPlatzName { get; set; }

        public double MengeGesammt { get; set; }
    }

    public class MobileArtikelErrorDto
    {
        public ArtikelKey ArtikelKey { get; set; }

        public int ListIndex { get; set; }

        public string ErrorRessource { get; set; }

        public string ErrorText { get; set; }
    }

    public class MobileArtikelDetailDto
    {
        public string Name { get; set; }

        public string CustomName { get; set; }

        public string Value { get; set; }
    }

    public class MobileArtikelSpeicherMitFaktorDto
    {
        public string Nummer { get; set; }

        public double Faktor { get; set; }
    }

    public class MobileArtikelSpeicherMitMhdChargeDto
    {
        public string Nummer { get; set; }

        public bool IsChargeArtikel { get; set; }

        public bool IsMhdArtikel { get; set; }
    }
}
