/*
 * Declares the picking operations that the app calls on the data layer. These cover starting a
 * picking run in one of three modes, reporting each picked or boxed article, listing open
 * picklists and templates, creating picklists from templates, and rearranging boxes. The start,
 * pick, create and box calls return PickDaten, or BoxenFuellenDaten for box filling, so the
 * picking state comes back in the response to each step.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IPicklisteService
    {
        Task<PickDaten> StartSammelkommmissionierung(CancellationToken cancellationToken, string idOrNumber);

        /// <summary>
        /// The rolling variant starts from a cart id alone, while the other two start methods take
        /// an id or number as a string.
        /// </summary>
        Task<PickDaten> StartRollendeKommissionierung(CancellationToken cancellationToken, int kommissionierwagenId);

        Task<BoxenFuellenDaten> StartBoxenFuellen(CancellationToken cancellationToken, string idOrNumber);

        /// <summary>
        /// Takes the picklist id and the entered article data, and returns a fresh PickDaten.
        /// </summary>
        Task<PickDaten> PickArtikel(CancellationToken cancellationToken, int picklistenId, PickArtikelInfo artikelInfo);

        Task<BoxenFuellenDaten> FuelleBox(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo);

        Task<List<Pickliste>> GetPicklistenStatusOffen(CancellationToken cancellationToken);

        Task<List<Pickliste>> GetPicklistenStatusBoxenFertig(CancellationToken cancellationToken);

        /// <summary>
        /// Both filters are optional: rollendeKommissionierung defaults to false and bestellNumber
        /// to null, so a call with only the token sets neither.
        /// </summary>
        Task<List<PicklistenVorlage>> GetPicklistenVorlagen(CancellationToken cancellationToken, bool rollendeKommissionierung = false, string bestellNumber = null);

        Task<PicklistenVorlage> GetPicklistenVorlagenAnzahl(CancellationToken cancellationToken, int picklistenVorlageId);

        /// <summary>
        /// auftrag defaults to 0 when the caller passes none.
        /// </summary>
        Task<PickDaten> CreatePickliste(CancellationToken cancellationToken, int picklistenVorlageId, int auftrag = 0);

        /// <summary>
        /// Needs the cart id in addition to the template id, matching
        /// StartRollendeKommissionierung.
        /// </summary>
        Task<PickDaten> CreateRollendeKommissionierungPickliste(CancellationToken cancellationToken, int picklistenVorlageId, int kommissionierwagenId);

        Task<PickDetails> GetPickDetails(CancellationToken cancellationToken, int picklisteId, int artikelId, int platzId);

        /// <summary>
        /// BoxenTauschen works within a picklist and BoxenUmpacken within a picking cart, and each
        /// names its two boxes by id.
        /// </summary>
        Task<PickDaten> BoxenTauschen(CancellationToken cancellationToken, int picklistenId, int firstBoxId, int secondBoxId);

        Task<PickDaten> BoxenUmpacken(CancellationToken cancellationToken, int kommissionierwagenId, int sourceBoxId, int targetBoxId);

        /// <summary>
        /// Reports only success as a bool instead of returning pick data.
        /// </summary>
        Task<bool> DeleteWms2Light(CancellationToken cancellationToken, int picklisteId);
    }
}
