/*
 * Declares the asynchronous storage place (Lagerplatz) lookups of the data layer: single places by
 * id or by name, paged lists of empty, assigned, inventory and article-bound places, picking carts
 * (Kommissionierwagen), and the places for transfers and goods receipt. Every method takes a
 * CancellationToken first, so a caller can abandon a pending request. The paged lists share start
 * and length parameters that default to 0 and 10, so a call that omits them asks for the first
 * block of ten entries.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface ILagerPlatzService
    {
        Task<WarenLagerPlatzAllInfo> GetLagerPlatzById(CancellationToken cancellationToken, int lagerplatzId);

        /// <summary>
        /// checkActive defaults to true, so callers that omit it get the checked lookup; passing
        /// false is the only way to skip that check.
        /// </summary>
        Task<WarenLagerPlatz> FindLagerPlatz(CancellationToken cancellationToken, string name, bool checkActive = true);

        /// <summary>
        /// Separate from FindLagerPlatz, but returns the same WarenLagerPlatz type, so callers can
        /// handle both results alike.
        /// </summary>
        Task<WarenLagerPlatz> FindLagerPlatzMitBestand(CancellationToken cancellationToken, string name);
        
        /// <summary>
        /// Returns the same WarenLagerPlatzVorschlag type as GetAllAssignedWarenLagerPlatz, so
        /// empty and assigned suggestions for an article can be handled alike.
        /// </summary>
        Task<List<WarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatz(CancellationToken cancellationToken,
                                                                          int artikelId,
                                                                          int start = 0,
                                                                          int length = 10);

        Task<List<WarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatz(CancellationToken cancellationToken,
                                                                             int artikelId,
                                                                             int start = 0,
                                                                             int length = 10);

        /// <summary>
        /// Looks up one cart by name, while GetAllKommissionierwagen returns every cart with no
        /// paging.
        /// </summary>
        Task<Kommissionierwagen> GetKommissionierwagenByName(CancellationToken cancellationToken, string name);
        
        Task<List<Kommissionierwagen>> GetAllKommissionierwagen(CancellationToken cancellationToken);
        
        Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventur(CancellationToken cancellationToken,
                                                                              int inventurId,
                                                                              int start = 0,
                                                                              int length = 10);
        
        Task<List<WarenLagerPlatzArtikel>> GetAllWarenLagerPlatzByArtikel(CancellationToken cancellationToken,
                                                                            int artikelId,
                                                                            int start = 0,
                                                                            int length = 10);
        
        /// <summary>
        /// Transfer places and goods-receipt places follow the same pattern: a full list and a
        /// single lookup by name, both typed WarenLagerPlatzWithMenge.
        /// </summary>
        Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatz(CancellationToken cancellationToken);
        
        Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatz(CancellationToken cancellationToken, string name);

        Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatz(CancellationToken cancellationToken);
        
        Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatz(CancellationToken cancellationToken, string name);
    }
}
