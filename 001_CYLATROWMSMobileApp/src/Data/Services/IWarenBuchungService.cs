/*
 * Declares the stock bookings that the app sends: putting goods away, adding or removing stock,
 * changing an article's condition, moving articles or a whole place, and free goods receipt. Each
 * call names the places or warehouse involved by integer id and passes the booking details in a
 * model object. Each call returns a result type of its own kind.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IWarenBuchungService
    {
        Task<EinlagerungResult> Einlagerung(CancellationToken cancellationToken, int platzId, Einlagerung einlagerung);

        /// <summary>
        /// Plusbuchung and Minusbuchung share SingleWarenBuchung and the WarenBuchungSuccessfull
        /// result and differ only in name.
        /// </summary>
        Task<WarenBuchungSuccessfull> Plusbuchung(CancellationToken token,
                                                   int lagerPlatzKey,
                                                   SingleWarenBuchung warenBuchung);

        Task<WarenBuchungSuccessfull> Minusbuchung(CancellationToken token,
                                                    int lagerPlatzKey,
                                                    SingleWarenBuchung warenBuchung);

        /// <summary>
        /// The condition is passed as an int next to the booking model.
        /// </summary>
        Task<WarenBuchungSuccessfull> Artikelzustand(CancellationToken token,
                                                     int lagerPlatzKey,
                                                     int artikelZustand,
                                                     WarenBuchungArtikelZustand warenBuchung);

        Task<EinlagerungResult> Umlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, SammelWarenBuchung sammelWarenBuchung);

        /// <summary>
        /// The two PlatzUmlagerung overloads differ only in the last argument's type,
        /// PlatzWarenBuchung or LagerWarenBuchung, and in their result types. Because the three int
        /// parameters look alike, the third argument means zielplatzId in one overload and
        /// zielLagerId in the other.
        /// </summary>
        Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, PlatzWarenBuchung platzWarenBuchung);

        Task<LagerWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielLagerId, LagerWarenBuchung lagerWarenBuchung);

        /// <summary>
        /// Takes the same parameters as Einlagerung but returns a FreierWareneingangResult.
        /// </summary>
        Task<FreierWareneingangResult> FreierWareneingang(CancellationToken cancellationToken, int platzId, Einlagerung einlagerung);
    }
}
