/*
 * Moves stock from a source storage place to a target place, either as the listed articles or as
 * the whole source place. Choosing a source raises OnQuellLagerPlatzSelected, and assigning a
 * non-null target starts the booking at once. KompletterPlatzEnabled decides which of the two
 * service requests is filled and refreshed. Only the article request's success is handled here:
 * failed articles get their error text and booked ones are removed, so that another attempt holds
 * just the remainder. ResetAfterUmlagerung clears the per-booking state and can keep the source
 * place.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    using System;
    using System.Linq;
    using CYLATRO.WMS.MobileApp.Localization;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

    public class Umlagerung<TArtikelInfo> : ArtikelListDomain<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>, IUmlagerung<TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        #region Fields

        private SammelWarenBuchung sammelWarenBuchung;
        private string comment;
        private WarenLagerPlatz quellLagerPlatz;
        private WarenLagerPlatz zielLagerPlatz;
        /// <summary>
        /// Picks the booking path in PerformUmlagerung: true sends a whole-place booking, false
        /// sends the listed articles.
        /// </summary>
        private bool kompletterPlatzEnabled;
        private PlatzWarenBuchung currentPlatzWarenBuchung;

        #endregion

        #region Constructors

        public Umlagerung(
            ILocalizationProvider localizationProvider,
            IUmlagerungServiceRequest umlagerungServiceRequest,
            IPlatzUmlagerungServiceRequest platzUmlagerungServiceRequest)
            : base(localizationProvider)
        {
            this.UmlagerungServiceRequest = umlagerungServiceRequest ?? throw new ArgumentNullException(nameof(umlagerungServiceRequest));
            // This subscription is removed again in Dispose, so the domain object doesn't stay
            // attached to the longer-lived request.
            this.UmlagerungServiceRequest.OnSucceeded += this.UmlagerungServiceRequest_OnSucceeded;
            this.PlatzUmlagerungServiceRequest = platzUmlagerungServiceRequest ?? throw new ArgumentNullException(nameof(platzUmlagerungServiceRequest));
        }

        #endregion

        #region Events

        public event Action OnQuellLagerPlatzSelected;

        public event Action OnKompletterPlatzSelected;

        public event Action OnArtikelAufQuellPlatzEmpty;

        #endregion

        #region Properties

        public WarenLagerPlatz QuellLagerPlatz
        {
            get => this.quellLagerPlatz;
            set
            {
                this.Set(ref this.quellLagerPlatz, value);
                if (value != null)
                {
                    // Raised only for a non-null source, so clearing the source in
                    // ResetAfterUmlagerung doesn't restart the selection flow.
                    this.OnQuellLagerPlatzSelected?.Invoke();
                }
            }
        }

        public WarenLagerPlatz ZielLagerPlatz
        {
            get => this.zielLagerPlatz;
            set
            {
                this.Set(ref this.zielLagerPlatz, value);
                // Setting the target is what triggers the booking. A null target, as written by
                // ResetAfterUmlagerung, books nothing.
                if (value != null)
                {
                    this.PerformUmlagerung();
                }
            }
        }

        public string Comment
        {
            get => this.comment;
            set => this.Set(ref this.comment, value);
        }

        public bool KompletterPlatzEnabled
        {
            get => this.kompletterPlatzEnabled;
            set => this.Set(ref this.kompletterPlatzEnabled, value);
        }

        public SammelWarenBuchung CurrentSammelWarenBuchung
        {
            get => this.sammelWarenBuchung;
            set => this.Set(ref this.sammelWarenBuchung, value);
        }

        public PlatzWarenBuchung CurrentPlatzWarenBuchung
        {
            get => this.currentPlatzWarenBuchung;
            set => this.Set(ref this.currentPlatzWarenBuchung, value);
        }

        public IUmlagerungServiceRequest UmlagerungServiceRequest { get; }

        public IPlatzUmlagerungServiceRequest PlatzUmlagerungServiceRequest { get; }

        #endregion

        #region Methods

        public void ResetAfterUmlagerung(bool resetQuellLagerPlatz)
        {
            if (resetQuellLagerPlatz)
            {
                this.QuellLagerPlatz = null;
            }

            // The target is cleared before the rest of the state, and a null target triggers no
            // booking, so the reset can't send a request.
            this.ZielLagerPlatz = null;
            this.UmlagerungServiceRequest.Reset();
            this.Comment = null;
            this.KompletterPlatzEnabled = false;
            this.CurrentSammelWarenBuchung = null;
            this.CurrentPlatzWarenBuchung = null;
        }

        public void KompletterPlatz()
        {
            // A whole-place move carries no single articles, so any articles entered so far are
            // dropped.
            this.Artikel.Clear();
            this.KompletterPlatzEnabled = true;

            this.OnKompletterPlatzSelected?.Invoke();
        }

        public void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz)
        {
            this.Artikel.Clear();
            // The flag must be true before the target is assigned, because the target setter books
            // at once and reads this flag to choose the whole-place path.
            this.KompletterPlatzEnabled = true;
            this.ZielLagerPlatz = zielLagerPlatz;
        }

        public void ArtikelAufQuellPlatzEmpty()
        {
            this.OnArtikelAufQuellPlatzEmpty?.Invoke();
        }

        public override void SetFirstArtikel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel)
        {
            // Entering an article leaves whole-place mode, so the next target books the article
            // list instead.
            this.KompletterPlatzEnabled = false;
            base.SetFirstArtikel(buchungArtikel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.UmlagerungServiceRequest.OnSucceeded -= this.UmlagerungServiceRequest_OnSucceeded;
            }

            base.Dispose(disposing);
        }

        private void PerformUmlagerung()
        {
            // Example: after KompletterPlatz the flag is true and a place booking is sent; after
            // SetFirstArtikel it is false and a collective booking of the listed articles is sent.
            if (this.KompletterPlatzEnabled)
            {
                this.PerformPlatzWarenBuchung();
            }
            else
            {
                this.PerformSammelWarenBuchung();
            }
        }

        private void PerformPlatzWarenBuchung()
        {
            var quellplatz = this.QuellLagerPlatz;
            var zielplatz = this.ZielLagerPlatz;

            // The target is already set when this is reached from its setter, so in practice this
            // stops a target that was chosen before any source.
            if (quellplatz == null || zielplatz == null)
            {
                return;
            }

            // The booking is kept in CurrentPlatzWarenBuchung as well as handed to the request, so
            // the last booking stays readable until the next reset.
            this.CreatePlatzWarenBuchung();
            this.PlatzUmlagerungServiceRequest.PlatzWarenBuchung = this.CurrentPlatzWarenBuchung;
            this.PlatzUmlagerungServiceRequest.QuellplatzKey = quellplatz.Key;
            this.PlatzUmlagerungServiceRequest.ZielplatzKey = zielplatz.Key;
            this.PlatzUmlagerungServiceRequest.Refresh();
        }

        private void CreatePlatzWarenBuchung()
        {
            this.CurrentPlatzWarenBuchung = new PlatzWarenBuchung
            {
                Kommentar = this.Comment
            };
        }

        private void PerformSammelWarenBuchung()
        {
            var quellplatz = this.QuellLagerPlatz;
            var zielplatz = this.ZielLagerPlatz;

            if (quellplatz == null || zielplatz == null)
            {
                return;
            }

            // The request is filled with booking, source key and target key before Refresh, which
            // sends it with these values.
            this.CreateSammelWarenBuchung();
            this.UmlagerungServiceRequest.SammelWarenBuchung = this.CurrentSammelWarenBuchung;
            this.UmlagerungServiceRequest.QuellplatzKey = quellplatz.Key;
            this.UmlagerungServiceRequest.ZielplatzKey = zielplatz.Key;
            this.UmlagerungServiceRequest.Refresh();
        }

        private void CreateSammelWarenBuchung()
        {
            // Takes a snapshot of the article list at the moment the target is set. Each info is
            // cast to the base type that the booking's list holds.
            this.CurrentSammelWarenBuchung = new SammelWarenBuchung
            {
                Artikel = this.Artikel.Select(a => (WarenBuchungArtikelInfoWithArtikelKey)a.ArtikelInfo).ToList(),
                Kommentar = this.Comment
            };
        }

        private void UmlagerungServiceRequest_OnSucceeded()
        {
            var result = this.UmlagerungServiceRequest.Result;
            if (result == null)
            {
                return;
            }

            // Only a non-null, empty error list ends here, leaving the articles untouched. A null
            // list goes on to the two calls below.
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                return;
            }

            // Error texts are set first and the successfully booked articles are deleted
            // afterwards, so only the failed ones remain, each with its message.
            this.SetErrorTextToArticlesWithErrors(result.FehlerBeiArtikelEingabe);
            this.DeleteArticlesWithEinlagerungSuccessful(result.ErfolgreichGebucht);
        }

        #endregion
    }
}
