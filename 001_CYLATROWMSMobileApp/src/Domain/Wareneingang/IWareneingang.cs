/*
 * Declares the interfaces of the Wareneingang flow. IBaseWareneingang holds Lieferant, LagerPlatz,
 * Lieferschein and a comment. ISelectBestellungOrLieferant collects article numbers under a mode.
 * ISelectArtikel offers six position and stock requests, and ISelectLagerPlatz offers three place
 * requests. IWareneingang joins the base to an article list and adds the Bestellung and an
 * Einlagerung request. Every interface here derives from IDomainModel, either directly or through
 * IBaseWareneingang.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    public interface IBaseWareneingang : IDomainModel
    {
        Lieferant Lieferant { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        string Lieferschein { get; set; }
        string Comment { get; set; }

        void EnterEinkaufswert(double einkaufswert);
    }

    public interface ISelectBestellungOrLieferant : IDomainModel
    {
        event System.Action OnDuplicateArtikelNummerAdded;

        /// <summary>
        /// Mode is settable here but read-only on IWareneingang, so through these contracts only
        /// the selection side can change it.
        /// </summary>
        BestellungOrLieferantDomainMode Mode { get; set; }
        ObservableCollection<string> ArtikelNummern { get; }

        IFindArtikelByArtikelSpeicherServiceRequest<Artikel> FindArtikelByArtikelSpeicher { get; }
        IOffeneBestellungenServiceRequest OffeneBestellungen { get; }
        ILieferantenMitOffenenBestellungenServiceRequest LieferantenMitOffenenBestellungen { get; }

        void AddArtikelNummer(string artikelNummer);
        void Reset();
    }

    /// <summary>
    /// Also implements ILoadedArtikelContainer, so it answers article-number lookups with
    /// ArtikelFromBestellung items from the lists it has loaded.
    /// </summary>
    public interface ISelectArtikel : IDomainModel, ILoadedArtikelContainer<ArtikelFromBestellung>
    {
        IOffenePositionenDerBestellungServiceRequest OffenePositionenDerBestellung { get; }
        IOffenePositionenDesLieferantenServiceRequest OffenePositionenDesLieferanten { get; }
        IOffenePositionenDerBestellungServiceRequestMitKeyword OffenePositionenDerBestellungMitKeyword { get; }
        IOffenePositionenDesLieferantenServiceRequestMitKeyword OffenePositionenDesLieferantenMitKeyword { get; }
        IEingelagerteArtikelDerBestellungServiceRequest EingelagerteArtikelDerBestellung { get; }
        IEingelagerteArtikelDesLieferantenServiceRequest EingelagerteArtikelDesLieferanten { get; }
    }

    public interface ISelectLagerPlatz : IDomainModel
    {
        ILagerPlatzServiceRequest LagerPlatz { get; }
        ILeerePlaetzeFuerArtikelServiceRequest LeerePlaetzeFuerArtikel { get; }
        IBelegtePlaetzeMitArtikelServiceRequest BelegtePlaetzeMitArtikel { get; }
    }



    /// <summary>
    /// Combines IBaseWareneingang with IArtikelListDomain over ArtikelFromBestellung and
    /// WarenBuchungArtikelInfoEinlagerung, so Lieferant, LagerPlatz, Lieferschein, Comment and
    /// EnterEinkaufswert belong to it too.
    /// </summary>
    public interface IWareneingang :
        IBaseWareneingang,
        IArtikelListDomain<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
    {
        BestellungOrLieferantDomainMode Mode { get; }
        LieferantenBestellung Bestellung { get; set; }

        IEinlagerungServiceRequest EinlagerungServiceRequest { get; }

        void BestellungOrLieferantAbgeschlossen();
    }
}
