/*
 * Finds open supplier orders, either paged with optional article numbers or by supplier key, and
 * completes an order by key.
 */
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IBestellungService
    {
        /// <summary>
        /// The params argument comes last, so callers may append zero or more article numbers after
        /// paging, which defaults to 0 and 10. A call with only the token and one int binds to the
        /// lieferantKey overload, because C# prefers the candidate that needs no defaults or params
        /// expansion.
        /// </summary>
        Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern);
        Task CompleteBestellung(CancellationToken cancellationToken, int bestellungKey);
        Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken, int lieferantKey);
    }
}
