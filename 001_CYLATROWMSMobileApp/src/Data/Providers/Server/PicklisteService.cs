/*
 * Composes the pick-list routes of the server and forwards them to the inherited GET, POST and
 * DELETE helpers of RestClientService. Picking runs in three modes: collective picking started by
 * id or number, rolling picking bound to a picking cart, and box filling. Each start call returns
 * the same data type as the later pick, fill, swap and repack calls, so the client can keep
 * working from the latest response. Templates can be listed, counted and turned into a new pick
 * list with POST.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// API provider for pickliste services
    /// </summary>
    public class PicklisteService : RestClientService, IPicklisteService
    {
        /// <inheritdoc />
        public PicklisteService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc/>
        public Task<PickDaten> StartSammelkommmissionierung(CancellationToken cancellationToken, string idOrNumber)
        {
            // One query parameter carries either an id or a number, and the server receives the
            // string as given.
            string url = $"pickliste/start?idOrNumber={idOrNumber}";
            return GetObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<PickDaten> StartRollendeKommissionierung(CancellationToken cancellationToken, int kommissionierwagenId)
        {
            // Rolling picking starts from the cart id in the path rather than from a pick list.
            string url = $"pickliste/kommissionierwagen/{kommissionierwagenId}/start";
            return GetObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<BoxenFuellenDaten> StartBoxenFuellen(CancellationToken cancellationToken, string idOrNumber)
        {
            string url = $"pickliste/boxenfuellen/start?idOrNumber={idOrNumber}";
            return GetObject<BoxenFuellenDaten, MobileBoxenFuellenDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<PickDaten> PickArtikel(CancellationToken cancellationToken, int picklistenId, PickArtikelInfo artikelInfo)
        {
            string url = $"pickliste/{picklistenId}/pickArtikel";
            // The article info goes in the body and the pick list id only in the path. The answer
            // is the updated PickDaten.
            return PostObject<PickArtikelInfo, MobilePickArtikelInfoDto, PickDaten, MobilePickDatenDto>(cancellationToken, url, artikelInfo);
        }

        /// <inheritdoc/>
        public Task<BoxenFuellenDaten> FuelleBox(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo)
        {
            string url = $"pickliste/{picklistenId}/fuelleBox";
            // Box filling follows the same POST pattern, with its own info and result types.
            return PostObject<BoxenFuellenArtikelInfo, MobileBoxenFuellenArtikelInfoDto, BoxenFuellenDaten, MobileBoxenFuellenDatenDto>(cancellationToken, url, artikelInfo);
        }

        /// <inheritdoc/>
        public Task<List<Pickliste>> GetPicklistenStatusOffen(CancellationToken cancellationToken)
        {
            // Open pick lists and lists with finished boxes come from two fixed routes without
            // paging.
            string url = "pickliste/offen";
            return GetList<Pickliste, MobilePicklisteDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<List<Pickliste>> GetPicklistenStatusBoxenFertig(CancellationToken cancellationToken)
        {
            string url = "pickliste/boxenFertig";
            return GetList<Pickliste, MobilePicklisteDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<List<PicklistenVorlage>> GetPicklistenVorlagen(CancellationToken cancellationToken, bool rollendeKommissionierung = false, string bestellNumber = null)
        {
            // The flag is written as lowercase text, and the order number is appended only when it
            // holds non-whitespace text. For example, null gives
            // pickliste/vorlage?rollendeKommissionierung=false, while 123 with rolling picking
            // gives rollendeKommissionierung=true&bestellNumber=123.
            string rollKomm = rollendeKommissionierung ? "true" : "false";
            string bestellId = string.IsNullOrWhiteSpace(bestellNumber) ? string.Empty : $"&bestellNumber={bestellNumber}";
            string url = $"pickliste/vorlage?rollendeKommissionierung={rollKomm}{bestellId}";
            return GetList<PicklistenVorlage, MobilePicklistenVorlageDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<PicklistenVorlage> GetPicklistenVorlagenAnzahl(CancellationToken cancellationToken, int picklistenVorlageId)
        {
            string url = $"pickliste/vorlage/{picklistenVorlageId}/anzahl";
            return GetObject<PicklistenVorlage, MobilePicklistenVorlageDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<PickDaten> CreatePickliste(CancellationToken cancellationToken, int picklistenVorlageId, int auftrag = 0)
        {
            // auftrag is always sent, defaulting to 0, and the POST has no body.
            string url = $"pickliste/vorlage/{picklistenVorlageId}?auftrag={auftrag}";
            return PostObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<PickDaten> CreateRollendeKommissionierungPickliste(CancellationToken cancellationToken, int picklistenVorlageId, int kommissionierwagenId)
        {
            string url = $"pickliste/vorlage/{picklistenVorlageId}/kommissionierwagen/{kommissionierwagenId}";
            // Binds the template to a cart through two path ids, again with no body.
            return PostObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<PickDetails> GetPickDetails(CancellationToken cancellationToken, int picklisteId, int artikelId, int platzId)
        {
            // The language comes from the culture in effect on the calling thread, e.g. a German
            // culture gives de and an English one gives en.
            string url = $"pickliste/{picklisteId}/artikel/{artikelId}/warenlagerplatz/{platzId}/details?language={CultureInfo.CurrentCulture.TwoLetterISOLanguageName}";
            return GetObject<PickDetails, MobilePickDetailsDto>(cancellationToken, url);
        }
        
        /// <inheritdoc/>
        public Task<PickDaten> BoxenTauschen(CancellationToken cancellationToken, int picklistenId, int firstBoxId, int secondBoxId)
        {
            // The two box ids are sent in order after boxentauschen, as a GET whose result is
            // PickDaten.
            string url = $"pickliste/{picklistenId}/boxentauschen/{firstBoxId}/{secondBoxId}";
            return GetObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<PickDaten> BoxenUmpacken(CancellationToken cancellationToken, int kommissionierwagenId, int sourceBoxId, int targetBoxId)
        {
            // The source id comes before the target id in the path, so passing them the other way
            // round sends the opposite request.
            string url = $"pickliste/kommissionierwagen/{kommissionierwagenId}/boxenumpacken/{sourceBoxId}/{targetBoxId}";
            return GetObject<PickDaten, MobilePickDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<bool> DeleteWms2Light(CancellationToken cancellationToken, int picklisteId)
        {
            // The route segment Wms2Light is sent with this casing, and the bool result comes
            // straight from the inherited DeleteObject.
            string url = $"pickliste/{picklisteId}/Wms2Light";
            return DeleteObject(cancellationToken, url);
        }
    }
}
