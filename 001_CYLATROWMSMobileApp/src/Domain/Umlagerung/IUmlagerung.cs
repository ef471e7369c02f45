/*
 * Declares a generic domain model that joins IDomainModel with an article list over
 * ArtikelAufPlatzMitMhdChargen, keeps settable source and target places plus a comment, and
 * exposes two request objects and the OnKompletterPlatzSelected event.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    public interface IUmlagerung<TArtikelInfo> : IDomainModel, IArtikelListDomain<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        event Action OnKompletterPlatzSelected;

        WarenLagerPlatz QuellLagerPlatz { get; set; }
        WarenLagerPlatz ZielLagerPlatz { get; set; }
        string Comment { get; set; }
        bool KompletterPlatzEnabled { get; }

        IUmlagerungServiceRequest UmlagerungServiceRequest { get; }
        IPlatzUmlagerungServiceRequest PlatzUmlagerungServiceRequest { get; }

        void KompletterPlatz();
        void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz);
        void ArtikelAufQuellPlatzEmpty();
        void ResetAfterUmlagerung(bool resetQuellLagerPlatz);
    }
}
