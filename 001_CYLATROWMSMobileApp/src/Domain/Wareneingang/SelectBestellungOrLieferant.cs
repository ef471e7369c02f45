/*
 * Collects article numbers and uses them to search either open orders or suppliers with open
 * orders. AddArtikelNummer starts a lookup with FindArtikelByArtikelSpeicher. When the lookup
 * succeeds, the looked-up number is appended to a copy of ArtikelNummern and sent to
 * OffeneBestellungen or LieferantenMitOffenenBestellungen, chosen by Mode. When that search
 * succeeds, ArtikelNummern is replaced by the numbers held by the request and the next queued
 * number is looked up. Numbers added while a chain runs wait in a queue, and an exception from any
 * of the three requests also advances the queue. ArtikelNummern doubles as the lock object for
 * this shared state.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Domain model for wareneingang workflows.
    /// </summary>
    public sealed class SelectBestellungOrLieferant : DomainModel, ISelectBestellungOrLieferant
    {
        #region constructors

        /// <summary>
        /// Constructor for IOC.
        /// </summary>
        public SelectBestellungOrLieferant(
            IFindArtikelByArtikelSpeicherServiceRequest<Artikel> findArtikelByArtikelSpeicher,
            IOffeneBestellungenServiceRequest offeneBestellungen,
            ILieferantenMitOffenenBestellungenServiceRequest lieferantenMitOffenenBestellungen)
        {
            FindArtikelByArtikelSpeicher = findArtikelByArtikelSpeicher ?? throw new ArgumentNullException(nameof(findArtikelByArtikelSpeicher));
            LieferantenMitOffenenBestellungen = lieferantenMitOffenenBestellungen ?? throw new ArgumentNullException(nameof(lieferantenMitOffenenBestellungen));
            OffeneBestellungen = offeneBestellungen ?? throw new ArgumentNullException(nameof(offeneBestellungen));

            OffeneBestellungen.OnSucceeded += OffeneBestellungen_OnSucceeded;
            LieferantenMitOffenenBestellungen.OnSucceeded += LieferantenMitOffenenBestellungen_OnSucceeded;
            // A successful lookup feeds its number into the order or supplier search; it is not
            // added to ArtikelNummern here.
            FindArtikelByArtikelSpeicher.OnSucceeded += FindArtikelByKeyword_OnSucceeded;
            // A failed lookup or search also moves on to the next waiting number.
            FindArtikelByArtikelSpeicher.OnThrewException += ArtikelSuche_OnThrewException;
            OffeneBestellungen.OnThrewException += ArtikelSuche_OnThrewException;
            LieferantenMitOffenenBestellungen.OnThrewException += ArtikelSuche_OnThrewException;

            // The collection is also the lock object used by Mode, AddArtikelNummer,
            // StarteNaechsteArtikelSuche and ReplaceArtikelNummern.
            ArtikelNummern = new ObservableCollection<string>();
        }

        /// <summary>
        /// Raised when AddArtikelNummer receives a number already in ArtikelNummern; that number is
        /// then neither queued nor looked up.
        /// </summary>
        public event Action OnDuplicateArtikelNummerAdded;

        /// <summary>
        /// Numbers added while an article lookup is still running; they are looked up one by one.
        /// </summary>
        private readonly Queue<string> wartendeArtikelNummern = new Queue<string>();

        /// <summary>
        /// Set when AddArtikelNummer starts a lookup and cleared only when
        /// StarteNaechsteArtikelSuche finds the queue empty or Reset runs; while it is set, new
        /// numbers are queued.
        /// </summary>
        private bool artikelSucheLaeuft;

        #endregion constructors

        private BestellungOrLieferantDomainMode mode;

        public BestellungOrLieferantDomainMode Mode
        {
            get
            {
                return mode;
            }

            set
            {
                // Changing Mode at once re-runs the search for the current numbers with the other
                // request; with no numbers, both requests are reset instead.
                mode = value;
                lock (ArtikelNummern)
                {
                    // The copy is taken under the lock so the array handed to the request cannot
                    // change during a concurrent add or replacement.
                    UpdateOffeneBestellungen(ArtikelNummern.ToList());
                }
            }
        }

        /// <summary>
        /// Collection containing all articles added to search for bestellungen/lieferanten
        /// </summary>
        public ObservableCollection<string> ArtikelNummern { get; }

        /// <summary>
        /// Service/Request reference to FindArtikelByArtikelSpeicher.
        /// </summary>
        public IFindArtikelByArtikelSpeicherServiceRequest<Artikel> FindArtikelByArtikelSpeicher { get; }

        /// <summary>
        /// Service/Request reference to OffeneBestellungen.
        /// </summary>
        public IOffeneBestellungenServiceRequest OffeneBestellungen { get; }

        /// <summary>
        /// Service/Request reference to LieferantenMitOffenenBestellungen.
        /// </summary>
        public ILieferantenMitOffenenBestellungenServiceRequest LieferantenMitOffenenBestellungen { get; }

        /// <summary>
        /// Adds an artikelnummer to list for searching for bestellungen/lieferanten
        /// </summary>
        /// <param name="artikelNummer">the artikelnummer to add</param>
        public void AddArtikelNummer(string artikelNummer)
        {
            lock (ArtikelNummern)
            {
                // Only confirmed numbers count as duplicates here; a number still queued or being
                // looked up can be added again, and is then skipped in
                // FindArtikelByKeyword_OnSucceeded if it was confirmed meanwhile.
                if (ArtikelNummern.Contains(artikelNummer))
                {
                    OnDuplicateArtikelNummerAdded?.Invoke();
                    return;
                }

                if (artikelSucheLaeuft)
                {
                    wartendeArtikelNummern.Enqueue(artikelNummer);
                    return;
                }

                // The flag is set before Refresh so that a number added while this request runs
                // goes to the queue.
                artikelSucheLaeuft = true;
                // SearchKeyword also carries the number to FindArtikelByKeyword_OnSucceeded, which
                // reads it back from the request.
                FindArtikelByArtikelSpeicher.SearchKeyword = artikelNummer;
                FindArtikelByArtikelSpeicher.Refresh();
            }
        }

        /// <summary>
        /// Runs after each step of a chain ends: after a successful order or supplier search, after
        /// a lookup of an already present number, or after an exception.
        /// </summary>
        private void StarteNaechsteArtikelSuche()
        {
            lock (ArtikelNummern)
            {
                // A running lookup finishes its own search first, which then starts the next one.
                if (FindArtikelByArtikelSpeicher.IsRefreshing)
                {
                    return;
                }

                // Only an empty queue ends the chain, and clearing the flag lets the next
                // AddArtikelNummer start a lookup directly.
                if (wartendeArtikelNummern.Count == 0)
                {
                    artikelSucheLaeuft = false;
                    return;
                }

                // Numbers are taken in arrival order. Example: adding A starts it; adding B and C
                // queues them; B is looked up once A's chain ends, then C.
                FindArtikelByArtikelSpeicher.SearchKeyword = wartendeArtikelNummern.Dequeue();
                FindArtikelByArtikelSpeicher.Refresh();
            }
        }

        /// <summary>
        /// Clears numbers, queue and flag and resets all three requests, so the next
        /// AddArtikelNummer starts a fresh chain.
        /// </summary>
        public void Reset()
        {
            ArtikelNummern?.Clear();
            wartendeArtikelNummern.Clear();
            artikelSucheLaeuft = false;
            OffeneBestellungen?.Reset();
            FindArtikelByArtikelSpeicher?.Reset();
            LieferantenMitOffenenBestellungen?.Reset();
        }

        /// <summary>
        /// Removes all six handlers so the requests no longer call into a disposed instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OffeneBestellungen.OnSucceeded -= OffeneBestellungen_OnSucceeded;
                LieferantenMitOffenenBestellungen.OnSucceeded -= LieferantenMitOffenenBestellungen_OnSucceeded;
                FindArtikelByArtikelSpeicher.OnSucceeded -= FindArtikelByKeyword_OnSucceeded;
                FindArtikelByArtikelSpeicher.OnThrewException -= ArtikelSuche_OnThrewException;
                OffeneBestellungen.OnThrewException -= ArtikelSuche_OnThrewException;
                LieferantenMitOffenenBestellungen.OnThrewException -= ArtikelSuche_OnThrewException;
            }
            base.Dispose(disposing);
        }

        private void FindArtikelByKeyword_OnSucceeded()
        {
            // The number comes from the request, so it is the one last set by AddArtikelNummer or
            // StarteNaechsteArtikelSuche.
            var artikelNummer = FindArtikelByArtikelSpeicher.SearchKeyword;
            if (ArtikelNummern.Contains(artikelNummer))
            {
                StarteNaechsteArtikelSuche();
                return;
            }

            // Only a copy gets the new number; ArtikelNummern itself changes once the search
            // succeeds. Example: ArtikelNummern ["A"] and a lookup of "B" search with ["A","B"].
            List<string> newList = new List<string>(ArtikelNummern) { artikelNummer };
            UpdateOffeneBestellungen(newList);
        }

        private void UpdateOffeneBestellungen(List<string> artikelNummern)
        {
            // An empty list resets both requests and starts no Refresh, so no succeeded handler
            // follows from this call.
            if (artikelNummern.Count == 0)
            {
                OffeneBestellungen.Reset();
                LieferantenMitOffenenBestellungen.Reset();
                return;
            }

            // Any Mode other than Bestellung uses the supplier search.
            if (Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                OffeneBestellungen.ArtikelNummern = artikelNummern.ToArray();
                OffeneBestellungen.Refresh();
            }
            else
            {
                LieferantenMitOffenenBestellungen.ArtikelNummern = artikelNummern.ToArray();
                LieferantenMitOffenenBestellungen.Refresh();
            }
        }

        /// <summary>
        /// The exception is not inspected; it only lets the queue move on.
        /// </summary>
        private void ArtikelSuche_OnThrewException(Exception e)
        {
            StarteNaechsteArtikelSuche();
        }

        private void LieferantenMitOffenenBestellungen_OnSucceeded()
        {
            // The collection is rebuilt from the numbers the request holds before the next queued
            // lookup starts.
            ReplaceArtikelNummern(LieferantenMitOffenenBestellungen.ArtikelNummern);
            StarteNaechsteArtikelSuche();
        }

        private void OffeneBestellungen_OnSucceeded()
        {
            ReplaceArtikelNummern(OffeneBestellungen.ArtikelNummern);
            StarteNaechsteArtikelSuche();
        }

        /// <summary>
        /// Observers of the collection see one Clear followed by one Add per number, in array
        /// order.
        /// </summary>
        private void ReplaceArtikelNummern(string[] nummern)
        {
            lock (ArtikelNummern)
            {
                ArtikelNummern.Clear();
                foreach (var artikelNummer in nummern)
                {
                    ArtikelNummern.Add(artikelNummer);
                }
            }
        }
    }
}
