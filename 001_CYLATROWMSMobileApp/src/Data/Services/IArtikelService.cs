/*
 * Asynchronous article queries plus one update, each taking a CancellationToken as its first
 * argument. Most list queries page with start and length, which default to 0 and 5, and some also
 * take an optional searchKeyWord that defaults to null.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    public interface IArtikelService
    {
        /// <summary>
        /// Has no paging parameters, unlike the keyword search below it.
        /// </summary>
        Task<List<Artikel>> FindArtikelByArtikelSpeicher(CancellationToken cancellationToken, string artikelSpeicher);
        /// <summary>
        /// Here searchKeyWord is required rather than optional.
        /// </summary>
        Task<List<Artikel>> FindArtikelBySearchKeyWord(CancellationToken cancellationToken, string searchKeyWord, int start = 0, int length = 5);
        Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantId, string searchKeyWord = null, int start = 0, int length = 5);
        /// <summary>
        /// Takes no keyword filter, only the order id and paging.
        /// </summary>
        Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId, int start = 0, int length = 5);
        Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantenId, int start = 0, int length = 5);
        Task<List<ArtikelAufPlatzMitMhdChargen>> GetAllArtikelAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> GetAllArtikelWithZustandAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5);
        Task<List<ArtikelInBox>> GetAllArtikelInBox(CancellationToken cancellationToken, int platzId, int start = 0, int length = 5);
        Task<List<ArtikelDetail>> GetAllArtikelDetails(CancellationToken cancellationToken, int artikelId);
        /// <summary>
        /// The only query with sorting: type, start place, sort key, direction and the fifo flag
        /// are all required, and it has no paging.
        /// </summary>
        Task<List<ArtikelAufNachschubliste>> GetAllArtikelAufNachschubliste(CancellationToken cancellationToken, MobileNachschublisteType type, int startplatz, NachschubSortierung sortierung, SortDirection direction, bool fifo);
        /// <summary>
        /// Takes a supplier key and artikelSpeicher, with no paging.
        /// </summary>
        Task<List<Artikel>> FindLieferantenArtikel(CancellationToken cancellationToken, int lieferantKey, string artikelSpeicher);
        /// <summary>
        /// Returns a bare Task, so completion is the only signal and there is no result value.
        /// </summary>
        Task ChangeArtikelDetails(CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail);
    }
}
