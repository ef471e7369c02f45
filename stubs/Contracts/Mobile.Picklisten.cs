// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using System.Collections.Generic;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten
{
    public class MobilePicklisteDto
    {
        public int PicklisteKey { get; set; }

        public int PickwagenKey { get; set; }

        public string Name { get; set; }

        public int QuickSlot { get; set; }

        public int EinArtikelPickliste { get; set; }

        public int AnzahlAuftrage { get; set; }

        public double ArtikelMenge { get; set; }

        public DateTime Zeitstempel { get; set; }

        public string Kommentar { get; set; }

        public MobilePicklistenStatus Status { get; set; }

        public int Prio { get; set; }

        public bool IsExpress { get; set; }
    }

    public class MobilePicklistenVorlageDto
    {
        public int PicklistenVorlageKey { get; set; }

        public int AuftragKey { get; set; }

        public string Name { get; set; }

        public int AnzahlReservierterAuftraege { get; set; }
    }

    public class MobilePicklistenPosDto
    {
        public int PicklistePosKey { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public int BoxPlatzKey { get; set; }

        public int AuftragKey { get; set; }

        public double PickMenge { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public MobileArtikelDto Artikel { get; set; }

        public List<MobileArtikelSpeicherMitFaktorDto> ArtikelSpeicherList { get; set; }

        /// <summary>
        /// Number of the position status (the app's PicklistenPositionStatus).
        /// </summary>
        public int Status { get; set; }

        public bool IsChargenPflicht { get; set; }

        public bool IsMhdPflicht { get; set; }

        public string BoxPlatzName { get; set; }
    }

    public class MobilePicklistenPosInUebersichtDto
    {
        public double PickMenge { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public string ArtikelNummer { get; set; }

        /// <summary>
        /// Number of the position status (the app's PicklistenPositionStatus).
        /// </summary>
        public int Status { get; set; }
    }

    public class MobilePickBestellungDto
    {
        public int BestellungKey { get; set; }

        public string BestellNr { get; set; }

        public string Firma { get; set; }

        public string Vorname { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Source and target box when boxes have to be repacked.
    /// </summary>
    public class MobileBoxPlatzUmlagernDto
    {
        public MobileBoxPlatzDto QuellBox { get; set; }

        public MobileBoxPlatzDto ZielBox { get; set; }
    }

    /// <summary>
    /// State of a pick list after each step: the next position (null when done), the quantities
    /// and the box information.
    /// </summary>
    public class MobilePickDatenDto
    {
        public int PicklisteKey { get; set; }

        public MobilePicklistenPosDto PicklistenPos { get; set; }

        public double PicklistenMenge { get; set; }

        public double PicklistenPickedMenge { get; set; }

        public int AnzahlBestellungen { get; set; }

        public List<MobileArtikelAufWarenLagerPlatzItem> ValidMhdChargeCombinations { get; set; }

        public List<MobilePicklistenPosInUebersichtDto> PositionenUebersicht { get; set; }

        public List<MobileBoxPlatzDto> Boxen { get; set; }

        public MobileBoxenTauschenResultDto BoxenTauschenResult { get; set; }

        public MobileBoxPlatzUmlagernDto BoxenUmpacken { get; set; }
    }

    public class MobilePickDetailsDto
    {
        public List<MobilePickBestellungDto> Bestellungen { get; set; }

        public List<MobileArtikelDetailDto> ArtikelDetails { get; set; }
    }

    public class MobileKommissionierwagenDto
    {
        public int KommissionierwagenKey { get; set; }

        public string Name { get; set; }

        public int FreieBoxen { get; set; }

        public int BelegteBoxen { get; set; }

        public MobileKommissionierwagenStatus Status { get; set; }
    }

    public class MobileBoxenFuellenDatenDto
    {
        public int PicklisteKey { get; set; }

        public List<MobileBoxenFuellenPosDto> Positionen { get; set; }
    }

    public class MobileBoxenFuellenPosDto
    {
        public double MengePickwagen { get; set; }

        public double MengeBox { get; set; }

        public MobileArtikelDto Artikel { get; set; }

        public List<MobileArtikelSpeicherMitFaktorDto> ArtikelSpeicherList { get; set; }

        public DateTime Mhd { get; set; }

        public string Charge { get; set; }

        public string Einheit { get; set; }

        public int BestellungKey { get; set; }

        public string BestellNr { get; set; }

        public int BoxPlatzKey { get; set; }

        public string BoxPlatzName { get; set; }
    }

    /// <summary>
    /// One article put into a box while filling boxes.
    /// </summary>
    public class MobileBoxenFuellenArtikelInfoDto : MobileWarenBuchungArtikelInfoWithArtikelKeyDto
    {
        public string Artikel { get; set; }

        public int BoxPlatzKey { get; set; }

        public int BestellungKey { get; set; }
    }
}
