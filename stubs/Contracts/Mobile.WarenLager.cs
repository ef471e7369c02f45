// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager
{
    /// <summary>
    /// A warehouse that goods can be moved to, with the place that receives them.
    /// </summary>
    public class MobileUmlagerungsWarenLagerDto
    {
        public WarenlagerKey WarenLagerKey { get; set; }

        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        public string Name { get; set; }

        public string Kuerzel { get; set; }

        public bool IsWmsLager { get; set; }

        public bool IsWmsLagerWareneingang { get; set; }
    }
}

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options
{
    /// <summary>
    /// Process options of the warehouse.
    /// </summary>
    public class MobileBasicWarenLagerOptionsDto
    {
        public bool IstProzessMhdAktiv { get; set; }

        public bool IstVersandprozessEazyShippingAktiv { get; set; }

        public bool IstVersandprozessRoKoAktiv { get; set; }

        public bool IstVersandboxenProzessAktiv { get; set; }

        public bool IstVersandboxenProzessmitRoKoAktiv { get; set; }
    }

    /// <summary>
    /// The options of the mobile client on top of the warehouse's process options.
    /// </summary>
    public class MobileClientWarenLagerOptionsDto : MobileBasicWarenLagerOptionsDto
    {
        public bool IstKommentarPflichtMinusbuchung { get; set; }

        public bool IstKommentarPflichtPlusbuchung { get; set; }

        public bool IstKommentarPflichtUmlagerung { get; set; }

        public bool IstKommentarPflichtInventur { get; set; }

        public bool IstKommentarPflichtArtikelZustandAendern { get; set; }

        public bool IstPickenMobileMengeBestaetigen { get; set; }

        public bool IstPickenMobileOhneScan { get; set; }

        public bool IstPickenMobileBoxenDirektTauschen { get; set; }

        public bool IstPickenMobileBoxenFuellenBestaetigen { get; set; }

        public bool IstScanInMehrereArtikel { get; set; }

        public bool IstSelectPlatzByTouch { get; set; }

        public bool IstUeberlieferungAllowed { get; set; }

        public bool IstUeberlieferungNachfragen { get; set; }

        public bool IstWeEkEingabe { get; set; }
    }
}
