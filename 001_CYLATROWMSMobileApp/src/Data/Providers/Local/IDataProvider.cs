/*
 * Declares an in-memory warehouse data source. It exposes lists of users, articles, suppliers,
 * orders, images, storage places, pick lists, carts, areas, inventories and conditions, along with
 * operations over them for stock bookings, picking, building pick lists, filling and swapping
 * boxes, and searching articles. The list properties are get-only, but List<T> contents stay
 * mutable through them, so any caller can add or remove entries.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public interface IDataProvider
    {
        /// <summary>
        /// Read and write, so the delay can be changed after construction.
        /// </summary>
        int ResponseDelayInMs { get; set; }

        List<BenutzerForFake> Users { get; }
        List<ArtikelForFake> ArtikelList { get; }
        List<Lieferant> Lieferanten { get; }
        List<LieferantenBestellungForFake> LieferantenBestellungen { get; }
        List<BestellungForFake> Bestellungen { get; }
        List<Image> Images { get; }
        List<WarenLagerPlatzForFake> Lagerplaetze { get; }
        List<EinlagerungForFake> Einlagerungen { get; }
        List<PicklisteForFake> Picklisten { get; }
        List<PicklistenVorlageForFake> PicklistenVorlagen { get; }
        List<KommissionierwagenForFake> Kommissionierwagen { get; }
        List<WarenLagerBereichForFake> WarenLagerBereiche { get; }
        List<UmlagerungsWarenLager> WarenLager { get; }
        List<InventurForFake> Inventuren { get; }
        List<Zustand> ZutandList { get; }
        List<ArtikelWarehoused> HeuteEingelagert { get; }

        SammelBuchungActionResult PerformEinlagerung(EinlagerungForFake einlagerung);
        /// <summary>
        /// Takes source and target place ids plus one SammelWarenBuchung, and returns the same
        /// SammelBuchungActionResult type as PerformEinlagerung.
        /// </summary>
        SammelBuchungActionResult PerformUmlagerung(
            int quellplatzId, 
            int zielplatzId, 
            SammelWarenBuchung umlagerung);
        /// <summary>
        /// Plus and minus bookings share one signature: a place key and a SingleWarenBuchung,
        /// returning WarenBuchungSuccessfull.
        /// </summary>
        WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung);
        WarenBuchungSuccessfull PerformMinusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung);
        double PickArtikel(int picklistenId, PickArtikelInfo artikelInfo);
        PickDaten PickDatenWithNextPick(PicklisteForFake pickliste);
        PicklistenVorlage GetPicklistenVorlagenAnzahl(int picklistenVorlageId);
        /// <summary>
        /// A kommissionierwagenId of 0 is the default and means no picking cart was passed; an
        /// auftrag of 0 means no order was passed.
        /// </summary>
        PicklisteForFake CreatePickliste(int picklistenVorlageId, int kommissionierwagenId = 0, int auftrag = 0);
        /// <summary>
        /// Needs both the inventory and the place, so counted articles are looked up for one
        /// inventory and place pair.
        /// </summary>
        List<ArtikelInventur> GetGezaehlteArtikelAufPlatz(InventurForFake inventur, WarenLagerPlatzForFake warenLagerPlatz);

        void FuelleBox(PicklisteForFake pickliste, BoxenFuellenArtikelInfo artikelInfo);
        BoxenFuellenDaten GetBoxenFuellenDaten(PicklisteForFake pickliste);

        /// <summary>
        /// unscharfeSuche defaults to false, so a call with only artikelSpeicher requests the
        /// non-unscharf search.
        /// </summary>
        List<Artikel> FindArtikelByArtikelSpeicher(string artikelSpeicher, bool unscharfeSuche = false);
        /// <summary>
        /// Both flags default to false; callers must pass includeGebinde as true explicitly to set
        /// it.
        /// </summary>
        bool ArtikelMatchesKeyword(Artikel a, string keyword, bool unscharfeSuche = false, bool includeGebinde = false);

        BenutzerForFake GetUser(string loginName);

        BoxenTauschenActionResult BoxenTauschen(int firstBoxId, int secondBoxId);
        /// <summary>
        /// Reports its outcome twice: through the bool return, and through an InputErrorCode out
        /// parameter, which C# requires the method to assign on every normal return.
        /// </summary>
        bool BoxenUmpacken(int sourceBoxId, int targetBoxId, out InputErrorCode errorCode);
        Vorgabe GetVorgabeByArtikel(int artikelId);

        List<BoxPlatzUmlagern> GetBoxUmpackenListe(KommissionierwagenForFake kommissionierwagen);
        /// <summary>
        /// GetBox has two overloads, one taking a numeric id and one taking a predicate over
        /// WarenLagerPlatzForFake; GetBoxen takes the same predicate form but returns a list.
        /// </summary>
        WarenLagerPlatzForFake GetBox(int id);
        /// <summary>
        /// Takes the same kind of predicate but returns a BoxPlatzAllInfo rather than the place
        /// itself.
        /// </summary>
        BoxPlatzAllInfo GetBoxPlatzAllInfo(Func<WarenLagerPlatzForFake, bool> selector);
        WarenLagerPlatzForFake GetBox(Func<WarenLagerPlatzForFake, bool> selector);
        List<WarenLagerPlatzForFake> GetBoxen(Func<WarenLagerPlatzForFake, bool> selector);

        List<ArtikelDetail> GetArtikelDetails(Artikel artikel);

        /// <summary>
        /// Filters by LagerPlatzTyp and returns places paired with a quantity, whereas
        /// GetNormalLagerplaetze takes no argument and returns plain places.
        /// </summary>
        List<WarenLagerPlatzWithMenge> GetLagerplaetzeByTyp(LagerPlatzTyp typ);
        List<WarenLagerPlatzForFake> GetNormalLagerplaetze();
        WarenBuchungSuccessfull SetArtikelzustand(int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung);

        /// <summary>
        /// Takes only a start place, with no type, sorting, direction or fifo argument as in the
        /// service variant.
        /// </summary>
        List<ArtikelAufNachschubliste> GetArtikelAufNachschubliste(int startplatz);
        void AddLieferantenBestellung(LieferantenBestellungForFake bestellung);
    }
}
