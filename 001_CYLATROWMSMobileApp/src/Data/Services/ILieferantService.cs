/*
 * Declares supplier (Lieferant) queries for the data layer, both paged by start and length, which
 * default to 0 and 10.
 */
using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface ILieferantService
    {
        /// <summary>
        /// artikelNummern is a params array placed last, so callers can list any number of article
        /// numbers, or none, after the paging arguments.
        /// </summary>
        Task<List<Lieferant>> FindLieferantMitOffenerBestellung(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern);

        Task<List<Lieferant>> GetLieferanten(CancellationToken cancellationToken, int start = 0, int length = 10);
    }
}
