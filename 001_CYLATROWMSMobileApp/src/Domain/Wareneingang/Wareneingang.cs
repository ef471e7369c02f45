/*
 * Books received articles either against a LieferantenBestellung or against a Lieferant. Setting
 * one of them clears the other, sets Mode and raises OnBestellungOrLieferantSelected. CheckArtikel
 * decides, before a quantity is taken over, whether the over-delivery and purchase-value callbacks
 * must run first. PerformEinlagerung builds an Einlagerung from the selection, Artikel,
 * Lieferschein and Comment and sends it through EinlagerungServiceRequest together with the
 * LagerPlatz key. On success, reported article errors are applied and successfully booked articles
 * are removed.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Domain model for wareneingang workflows.
    /// </summary>
    public class Wareneingang : BaseWareineingang<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>, IWareneingang
    {
        public event Action OnBestellungOrLieferantSelected;

        public event Action OnBestellungOrLieferantAbgeschlossen;

        /// <summary>
        /// The arguments are the entered quantity, the still open quantity (Menge minus
        /// MengeGeliefert), the ordered Menge, and a callback that continues through
        /// OnEnterEinkaufswert.
        /// </summary>
        public event Action<double, double, double, Action> OnUeberlieferung;

        /// <summary>
        /// Service/Request reference to Einlagerung.
        /// </summary>
        public IEinlagerungServiceRequest EinlagerungServiceRequest { get; }

        #region constructors

        /// <summary>
        /// Constructor for IOC.
        /// </summary>
        public Wareneingang(
            IEinlagerungServiceRequest einlagerungServiceRequest,
            ILocalizationProvider localizationProvider)
            : base(localizationProvider)
        {
            EinlagerungServiceRequest = einlagerungServiceRequest ?? throw new ArgumentNullException(nameof(einlagerungServiceRequest));

            EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
        }

        #endregion

        private LieferantenBestellung bestellung;

        private BestellungOrLieferantDomainMode mode;

        public BestellungOrLieferantDomainMode Mode { get => mode; private set => Set(ref mode, value, false, nameof(Mode)); }

        public LieferantenBestellung Bestellung
        {
            get
            {
                return bestellung;
            }

            set
            {
                // The other selection is cleared first. Lieferant = null does not touch Bestellung
                // for a null value, so the two setters do not recurse. Setting null only clears
                // this field and leaves Mode unchanged.
                if (value != null)
                {
                    Lieferant = null;
                    Mode = BestellungOrLieferantDomainMode.Bestellung;
                }
                Set(ref bestellung, value, false, nameof(Bestellung));
                // The event is raised after the field is stored, so handlers already see the new
                // selection.
                if (value != null)
                {
                    OnBestellungOrLieferantSelected?.Invoke();
                }
            }
        }

        private Lieferant lieferant;

        public Lieferant Lieferant
        {
            get
            {
                return lieferant;
            }

            set
            {
                // Mirrors the Bestellung setter: clears the order and switches Mode to Lieferant
                // before storing the supplier.
                if (value != null)
                {
                    Bestellung = null;
                    Mode = BestellungOrLieferantDomainMode.Lieferant;
                }
                Set(ref lieferant, value, false, nameof(Lieferant));
                    if (value != null)
                {
                    OnBestellungOrLieferantSelected?.Invoke();
                }
            }
        }

        #region public methods

        public void BestellungOrLieferantAbgeschlossen()
        {
            OnBestellungOrLieferantAbgeschlossen?.Invoke();
        }

        /// <summary>
        /// Clears only the per-booking state; the selected order or supplier and Mode stay, so more
        /// articles can be booked for the same selection.
        /// </summary>
        public void ResetAfterEinlagerung()
        {
            LagerPlatz = null;
            CurrentEinlagerung = null;
            EinlagerungServiceRequest.Reset();
            Comment = null;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
            }
            base.Dispose(disposing);
        }

        protected override void CheckArtikel(double neueMenge, ArtikelFromBestellung artikel, Action continueAction)
        {
            // Example: Menge 10 and MengeGeliefert 7 leave 3 open, so entering 5 raises
            // OnUeberlieferung(5, 3, 10, callback). With no subscriber, continueAction never runs.
            if (neueMenge > artikel.Menge - artikel.MengeGeliefert)
            {
                OnUeberlieferung?.Invoke(neueMenge, artikel.Menge - artikel.MengeGeliefert, artikel.Menge, () =>
                {
                    OnEnterEinkaufswert?.Invoke(continueAction);
                }
                );
            }
            else
            {
                // Within the open quantity, an article already in the list continues directly, and
                // a new one first goes through OnEnterEinkaufswert.
                if (ContainsArtikel(artikel))
                {
                    continueAction.Invoke();
                }
                else
                {
                    OnEnterEinkaufswert?.Invoke(continueAction);
                }
            }
        }

        /// <summary>
        /// LagerPlatz must be set before this is called, because its Key is read.
        /// </summary>
        protected override void PerformEinlagerung()
        {
            CreateEinlagerung();
            EinlagerungServiceRequest.Einlagerung = CurrentEinlagerung;
            EinlagerungServiceRequest.LagerPlatzKey = LagerPlatz.Key;

            EinlagerungServiceRequest.Refresh();
        }

        #region private methods

        private void CreateEinlagerung()
        {
            var einlagerung = new Model.WarenBuchung.Einlagerung();

            // Order mode takes both keys from the order; supplier mode sets only LieferantKey and
            // leaves LieferantenBestellungKey unset. The matching selection must not be null.
            if (Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                einlagerung.LieferantenBestellungKey = Bestellung.Key;
                einlagerung.LieferantKey = Bestellung.LieferantenKey;
            }
            else
            {
                einlagerung.LieferantKey = Lieferant.Key;
            }

            einlagerung.Artikel = Artikel.Select(a => a.ArtikelInfo).ToList();
            einlagerung.Lieferschein = Lieferschein;
            // The delivery date is the device's local time at the moment of booking, not a value
            // entered by the user.
            einlagerung.Lieferdatum = DateTime.Now;

            einlagerung.Kommentar = Comment;

            CurrentEinlagerung = einlagerung;
        }

        private void EinlagerungServiceRequest_OnSucceeded()
        {
            var result = EinlagerungServiceRequest?.Result;

            // Without a result nothing changes and all articles stay in the list.
            if (result == null)
            {
                return;
            }

            // An empty error list ends here. A null list makes the comparison false, so that case
            // goes on to the error handling.
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                return;
            }

            // Error texts are set first; afterwards the articles reported in ErfolgreichGebucht
            // are deleted.
            SetErrorTextToArticlesWithErrors(result.FehlerBeiArtikelEingabe);

            DeleteArticlesWithEinlagerungSuccessful(result.ErfolgreichGebucht);
        }

        #endregion
    }
}
