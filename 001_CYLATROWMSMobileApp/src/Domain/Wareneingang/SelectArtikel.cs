/*
 * Holds the six service requests that article selection in goods receipt works with, and searches
 * the open-position lists those requests have already loaded for an article number. The
 * constructor rejects any null request, so every property is set once construction succeeds.
 * FindArtikelInLoadedLists starts no request and reads only the current ResultList of
 * OffenePositionenDerBestellung and OffenePositionenDesLieferanten, so it can only find what
 * earlier refreshes loaded. Matches from the order list come first. Supplier matches follow, but
 * only those whose Key is not already in the result.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Domain model for wareneingang workflows.
    /// </summary>
    public class SelectArtikel : DomainModel, ISelectArtikel
    {
        #region constructors

        public SelectArtikel(
            IOffenePositionenDerBestellungServiceRequest offenePositionenDerBestellung,
            IOffenePositionenDesLieferantenServiceRequest offenePositionenDesLieferanten,
            IOffenePositionenDerBestellungServiceRequestMitKeyword offenePositionenDerBestellungMitKeyword,
            IOffenePositionenDesLieferantenServiceRequestMitKeyword offenePositionenDesLieferantenMitKeyword,
            IEingelagerteArtikelDerBestellungServiceRequest eingelagerteArtikelDerBestellung,
            IEingelagerteArtikelDesLieferantenServiceRequest eingelagerteArtikelDesLieferanten)
        {
            // Each of the six arguments is required, and a null one throws ArgumentNullException
            // with that parameter's name.
            EingelagerteArtikelDerBestellung = eingelagerteArtikelDerBestellung ?? throw new ArgumentNullException(nameof(eingelagerteArtikelDerBestellung));
            EingelagerteArtikelDesLieferanten = eingelagerteArtikelDesLieferanten ?? throw new ArgumentNullException(nameof(eingelagerteArtikelDesLieferanten));
            OffenePositionenDesLieferanten = offenePositionenDesLieferanten ?? throw new ArgumentNullException(nameof(offenePositionenDesLieferanten));
            OffenePositionenDerBestellung = offenePositionenDerBestellung ?? throw new ArgumentNullException(nameof(offenePositionenDerBestellung));
            OffenePositionenDesLieferantenMitKeyword = offenePositionenDesLieferantenMitKeyword ?? throw new ArgumentNullException(nameof(offenePositionenDesLieferantenMitKeyword));
            OffenePositionenDerBestellungMitKeyword = offenePositionenDerBestellungMitKeyword ?? throw new ArgumentNullException(nameof(offenePositionenDerBestellungMitKeyword));
        }
        #endregion constructors

        /// <summary>
        /// Service/Request reference to OffenePositionenDerBestellung.
        /// </summary>
        public IOffenePositionenDerBestellungServiceRequest OffenePositionenDerBestellung { get; }

        /// <summary>
        /// Service/Request reference to OffenePositionenDesLieferanten.
        /// </summary>
        public IOffenePositionenDesLieferantenServiceRequest OffenePositionenDesLieferanten { get; }

        /// <summary>
        /// Service/Request reference to OffenePositionenDerBestellungMitKeyword.
        /// </summary>
        public IOffenePositionenDerBestellungServiceRequestMitKeyword OffenePositionenDerBestellungMitKeyword { get; }

        /// <summary>
        /// Service/Request reference to OffenePositionenDesLieferantenMitKeyword.
        /// </summary>
        public IOffenePositionenDesLieferantenServiceRequestMitKeyword OffenePositionenDesLieferantenMitKeyword { get; }

        /// <summary>
        /// Service/Request reference to EingelagerteArtikelDerBestellung.
        /// </summary>
        public IEingelagerteArtikelDerBestellungServiceRequest EingelagerteArtikelDerBestellung { get; }

        /// <summary>
        /// Service/Request reference to EingelagerteArtikelDesLieferanten.
        /// </summary>
        public IEingelagerteArtikelDesLieferantenServiceRequest EingelagerteArtikelDesLieferanten { get; }

        #region ILoadedArtikelContainer<ArtikelFromBestellung>

        /// <summary>
        /// Returns all articles from bestellung and lieferant lists that match given artikelNumber.
        /// </summary>
        /// <param name="artikelNummer">Articles Number.</param>
        /// <returns>List of all artikel from bestellung and lieferant lists that match given artikelNumber.</returns>
        public List<ArtikelFromBestellung> FindArtikelInLoadedLists(string artikelNummer)
        {
            // A new list is built on every call, so callers can change it without touching the
            // loaded result lists.
            List<ArtikelFromBestellung> artikels = new List<ArtikelFromBestellung>();

            // A null number returns the empty list at once instead of building a matcher for null.
            if (artikelNummer == null)
            {
                return artikels;
            }

            // When the request has no ResultList yet, the null-conditional chain falls back to an
            // empty sequence, so this loop adds nothing. Which entries count as a match is decided
            // by the predicate from Artikel.MatchArtikel for this number.
            foreach (var artikel in OffenePositionenDerBestellung?.ResultList?.Where(Artikel.MatchArtikel<ArtikelFromBestellung>(artikelNummer)) ?? Enumerable.Empty<ArtikelFromBestellung>())
            {
                // Duplicates are detected by Key, so an article listed twice keeps only its first
                // occurrence; the Any scan makes this quadratic in the number of matches.
                if (!artikels.Any((a) => a.Key == artikel.Key))
                {
                    artikels.Add(artikel);
                }
            }

            // Second pass over the supplier-wide open positions, and it can only add keys not
            // taken from the order list. Example: order matches A and B, supplier matches B and C
            // give A, B, C, with B as the order-list instance.
            foreach (var artikel in OffenePositionenDesLieferanten?.ResultList?.Where(Artikel.MatchArtikel<ArtikelFromBestellung>(artikelNummer)) ?? Enumerable.Empty<ArtikelFromBestellung>())
            {
                if (!artikels.Any((a) => a.Key == artikel.Key))
                {
                    artikels.Add(artikel);
                }
            }

            return artikels;
        }

        #endregion ILoadedArtikelContainer<ArtikelFromBestellung>
    }
}
