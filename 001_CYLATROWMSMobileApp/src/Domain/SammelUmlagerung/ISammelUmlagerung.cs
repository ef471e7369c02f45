/*
 * Declares a domain model, derived from IDomainModel, that keeps a source place, a target place, a
 * target warehouse, an UmlagerungsPlatz with quantity and a comment as settable state, next to
 * three read-only request objects. Some methods take a single WarenBuchungArtikel, and others act
 * on a whole place, either via the UmlagerungsPlatz, directly to a given target place, or into
 * another warehouse.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public interface ISammelUmlagerung : IDomainModel
    {
        WarenLagerPlatzWithMenge UmlagerungsPlatz { get; set; }
        WarenLagerPlatz QuellLagerPlatz { get; set; }
        WarenLagerPlatz ZielLagerPlatz { get; set; }
        UmlagerungsWarenLager ZielLager { get; set; }
        IUmlagerungAufUmlagerungsPlatz UmlagerungAufUmlagerungsPlatz { get; }
        IUmlagerungAufZielPlatz UmlagerungAufZielPlatz { get; }
        Service.Requests.Umlagerung.IPlatzInLagerUmlagerungServiceRequest PlatzInLagerUmlagerungServiceRequest { get; }
        string Comment { get; set; }

        void ArtikelAufUmlagerungsplatzUmlagern(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel);

        void KomplettenPlatzAufUmlagerungsplatzUmlagern();

        void ZielplatzRequested();
        void AnderesLagerRequested();

        void SetFirstArtikelForZielplatz(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel);

        void KomplettenPlatzAufZielPlatzUmlagern();
        void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz);

        /// <summary>
        /// The mode argument is one of LagerWarenBuchungMode's two members, Direkt or
        /// Streckenlager.
        /// </summary>
        void KomplettenPlatzInLagerUmlagern(UmlagerungsWarenLager zielLager, LagerWarenBuchungMode mode);
        void ArtikelAufUmlagerungsPlatzEmpty();
    }
}
