/*
 * Books a free goods receipt: supplier, delivery note, supplier order and the collected items are
 * kept in the base receipt state, built into one Einlagerung and handed with the storage place key
 * to the injected service request. The request's success event is subscribed in the constructor
 * and removed in Dispose. On success it copies back the supplier order key and number, marks
 * failed items with their error text and removes the booked ones. ResetAfterEinlagerung clears
 * only the per-booking state, while ResetLieferantBestellung clears supplier, order and the item
 * list.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
    public sealed class FreierWareneingang : Wareneingang.BaseWareineingang<Artikel, WarenBuchungArtikelInfoEinlagerung>, IFreierWareneingang
    {
        public FreierWareneingang(ILocalizationProvider localizationProvider,
            IFreierWareneingangServiceRequest einlagerungServiceRequest) : base(localizationProvider)
        {
            EinlagerungServiceRequest = einlagerungServiceRequest ??
                                      throw new ArgumentNullException(nameof(einlagerungServiceRequest));

            EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
        }

		public int LieferantBestellungKey { get; set; }
		public string LieferantBestellungNr { get; set; }
		public IFreierWareneingangServiceRequest EinlagerungServiceRequest { get; }
		public Action Complete { get; set; }
		public Action CompleteAndStayPartially { get; set; }
		public Action Continue { get; set; }
		public Action NavigateBackToSelectLieferant { get; set; }

		/// <summary>
		/// Supplier, delivery note, order and the remaining items stay, so a further booking can
		/// follow for the same order.
		/// </summary>
		public void ResetAfterEinlagerung()
        {
            LagerPlatz = null;
            CurrentEinlagerung = null;
            EinlagerungServiceRequest.Reset();
            Comment = null;
        }

		public void ResetLieferantBestellung()
		{
			Lieferschein = null;
			Lieferant = null;
			LieferantBestellungKey = 0;
			LieferantBestellungNr = null;

			Artikel.Clear();
		}

		protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
        }

        /// <summary>
        /// An item already in the list continues at once; a new one first goes to
        /// OnEnterEinkaufswert, which receives the continuation, and with no handler set the
        /// continuation is not called.
        /// </summary>
        protected override void CheckArtikel(double neueMenge, Artikel artikel, System.Action continueAction)
        {
            if (ContainsArtikel(artikel))
            {
                continueAction.Invoke();
                return;
            }

            OnEnterEinkaufswert?.Invoke(continueAction);
        }

        /// <summary>
        /// The request must hold the new Einlagerung and the place key before Refresh; LagerPlatz
        /// has to be set here because its Key is read without a null check.
        /// </summary>
        protected override void PerformEinlagerung()
        {
            CreateEinlagerung();
            EinlagerungServiceRequest.Einlagerung = CurrentEinlagerung;
            EinlagerungServiceRequest.LagerPlatzKey = LagerPlatz.Key;
            EinlagerungServiceRequest.Refresh();
        }

        private void CreateEinlagerung()
        {
            // Lieferdatum is the local time of booking; with no supplier the key is 0, as is the
            // order key after ResetLieferantBestellung.
            CurrentEinlagerung = new Model.WarenBuchung.Einlagerung()
            {
                LieferantKey = Lieferant?.Key ?? 0,
                Artikel = Artikel.Select(a => a.ArtikelInfo).ToList(),
                Lieferschein = Lieferschein,
                Lieferdatum = DateTime.Now,
                Kommentar = Comment,
                LieferantenBestellungKey = LieferantBestellungKey
            };
        }

        private void EinlagerungServiceRequest_OnSucceeded()
        {
            var result = EinlagerungServiceRequest?.Result;
            if (result == null)
            {
                return;
            }

            // The returned order key and number replace the local ones even when some items
            // failed, so the next CreateEinlagerung books into the same order.
            LieferantBestellungKey = result.LieferantenBestellungKey;
            LieferantBestellungNr = result.LieferantenBestellungNr;
            
            // An empty error list means all was booked and the list stays as it is; a null list is
            // not equal to 0 and goes on to the error handling.
            if(result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                return;
            }

            SetErrorTextToArticlesWithErrors(result.FehlerBeiArtikelEingabe);
            DeleteArticlesWithEinlagerungSuccessful(result.ErfolgreichGebucht);
        }
    }
}
