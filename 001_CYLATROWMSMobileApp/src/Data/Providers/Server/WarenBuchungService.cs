/*
 * Posts stock bookings to the server, one method per booking kind. Each method builds a relative
 * URL under warenbuchung/warenlagerplatz/ starting with a place id and calls the base PostObject
 * with four types: request model, request DTO, result model and result DTO. Requests are mapped to
 * DTOs and replies mapped back to models; a forbidden reply surfaces as ForbiddenContentException
 * whose content has been mapped to the result model.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using FreierWareneinganResult = CYLATRO.WMS.MobileApp.Model.Result.FreierWareneingangResult;
using MobileFreierWareneinganResultDto = CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result.MobileFreierWareneinganResultDto;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenBuchungService : RestClientService, IWarenBuchungService
    {
        public WarenBuchungService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<EinlagerungResult> Einlagerung(CancellationToken cancellationToken, int platzId, Einlagerung einlagerung)
        {
            // E.g. platzId 7 posts to warenbuchung/warenlagerplatz/7/einlagern; the reply is read
            // as MobileSammelBuchungResultDto and mapped to EinlagerungResult.
            var url = $"warenbuchung/warenlagerplatz/{platzId}/einlagern";
            return PostObject<Einlagerung, MobileEinlagerungDto, EinlagerungResult, MobileSammelBuchungResultDto>(
                cancellationToken, url, einlagerung);
        }

        public Task<WarenBuchungSuccessfull> Plusbuchung(CancellationToken token, int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            // Plusbuchung and Minusbuchung use the same request and result types and differ only
            // in the final URL segment.
            var url = $"warenbuchung/warenlagerplatz/{lagerPlatzKey}/plusbuchung";
            return PostObject<SingleWarenBuchung, MobileSingleWarenBuchungDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(
                token, url, warenBuchung);
        }

        public Task<WarenBuchungSuccessfull> Minusbuchung(CancellationToken token, int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            var url = $"warenbuchung/warenlagerplatz/{lagerPlatzKey}/minusbuchung";
            return PostObject<SingleWarenBuchung, MobileSingleWarenBuchungDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(
                token, url, warenBuchung);
        }

        public Task<WarenBuchungSuccessfull> Artikelzustand(CancellationToken token, int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung)
        {
            // The artikelZustand value becomes a path segment, e.g. place 3 and value 2 give
            // warenbuchung/warenlagerplatz/3/zustand/2.
            var url = $"warenbuchung/warenlagerplatz/{lagerPlatzKey}/zustand/{artikelZustand}";
            return PostObject<WarenBuchungArtikelZustand, MobileWarenBuchungArtikelZustandDto, WarenBuchungSuccessfull, MobileWarenBuchungSuccessfullDto>(
                token, url, warenBuchung);
        }

        public Task<EinlagerungResult> Umlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, SammelWarenBuchung sammelWarenBuchung)
        {
            // Both place ids go into the path, source first; the reply uses the same result types
            // as Einlagerung.
            var url = $"warenbuchung/warenlagerplatz/{quellplatzId}/{zielplatzId}/sammelumlagerung";
            return PostObject<SammelWarenBuchung, MobileSammelWarenBuchungDto, EinlagerungResult, MobileSammelBuchungResultDto>(
                cancellationToken, url, sammelWarenBuchung);
        }

        public Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, PlatzWarenBuchung platzWarenBuchung)
        {
            var url = $"warenbuchung/warenlagerplatz/{quellplatzId}/{zielplatzId}/platzumlagerung";
            return PostObject<PlatzWarenBuchung, MobilePlatzWarenBuchungDto, PlatzWarenBuchungSuccessfull, MobilePlatzWarenBuchungSuccessfullDto>(
                cancellationToken, url, platzWarenBuchung);
        }

        /// <summary>
        /// Overload of PlatzUmlagerung chosen when a LagerWarenBuchung is passed; its second id is
        /// zielLagerId rather than a place id, and it posts to lagerumlagerung with its own result
        /// types.
        /// </summary>
        public Task<LagerWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielLagerId, LagerWarenBuchung lagerWarenBuchung)
        {
            var url = $"warenbuchung/warenlagerplatz/{quellplatzId}/{zielLagerId}/lagerumlagerung";
            return PostObject<LagerWarenBuchung, MobileLagerWarenBuchungDto, LagerWarenBuchungSuccessfull, MobileLagerWarenBuchungSuccessfullDto>(
                cancellationToken, url, lagerWarenBuchung);
        }

        public Task<FreierWareneinganResult> FreierWareneingang(CancellationToken cancellationToken, int platzId, Einlagerung einlagerung)
        {
            // Sends the same Einlagerung request types as Einlagerung but to frei-einlagern, and
            // maps the reply through the aliased FreierWareneinganResult types.
            var url = $"warenbuchung/warenlagerplatz/{platzId}/frei-einlagern";
            return PostObject<Einlagerung, MobileEinlagerungDto, FreierWareneinganResult, MobileFreierWareneinganResultDto>(
                cancellationToken, url, einlagerung);
        }
    }
}
