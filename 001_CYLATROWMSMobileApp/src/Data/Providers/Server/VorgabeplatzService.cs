/*
 * Reads, changes and deletes the Vorgabe of one article; all three operations address the same
 * URL, vorgabe/artikel/{artikelId}, and differ only in which base helper, and so which HTTP call,
 * is used.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Vorgabe;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class VorgabeplatzService : RestClientService, IVorgabeplatzService
    {
        public VorgabeplatzService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<Vorgabe> FindVorgabeplatzByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            var url = $"vorgabe/artikel/{artikelId}";
            return GetObject<Vorgabe, MobileVorgabeDto>(cancellationToken, url);
        }

        public Task<Vorgabe> ChangeVorgabeplatz(CancellationToken cancellationToken, int artikelId, Vorgabe vorgabe)
        {
            var url = $"vorgabe/artikel/{artikelId}";
            // The same Vorgabe/MobileVorgabeDto pair serves as request and result, so the server's
            // reply to the POST is mapped into a new Vorgabe model.
            return PostObject<Vorgabe, MobileVorgabeDto, Vorgabe, MobileVorgabeDto>(cancellationToken, url, vorgabe);
        }

        public Task<bool> DeleteVorgabeplatz(CancellationToken cancellationToken, int artikelId)
        {
            var url = $"vorgabe/artikel/{artikelId}";
            // Success is reported as the boolean from the REST client.
            return DeleteObject(cancellationToken, url);
        }
    }
}
