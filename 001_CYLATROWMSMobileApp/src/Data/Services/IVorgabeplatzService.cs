/*
 * Declares reading, replacing and deleting the Vorgabe of an article, each keyed by the article
 * id.
 */
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IVorgabeplatzService
    {
        Task<Vorgabe> FindVorgabeplatzByArtikel(CancellationToken cancellationToken, int artikelId);

        /// <summary>
        /// Returns a Vorgabe, while DeleteVorgabeplatz reports only success as a bool.
        /// </summary>
        Task<Vorgabe> ChangeVorgabeplatz(CancellationToken cancellationToken, int artikelId, Vorgabe vorgabe);

        Task<bool> DeleteVorgabeplatz(CancellationToken cancellationToken, int artikelId);
    }
}
