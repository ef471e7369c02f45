/*
 * Holds the state of a single negative stock booking and starts the booking itself. Choosing a
 * storage place raises OnLagerPlatzSelected, and assigning an article builds a SingleWarenBuchung
 * from the article info and Comment and sends it with the place key through
 * MinusbuchungServiceRequest. Results and failures are reported by that request, not by this
 * class, and ResetAfterBuchung clears the per-booking state before the next booking.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public class Minusbuchung : DomainModel, IMinusbuchung
    {
        private WarenLagerPlatz lagerPlatz;
        private WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel;
        private SingleWarenBuchung currentWarenBuchung;

        [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
        public Minusbuchung(IMinusbuchungServiceRequest minusbuchungServiceRequest)
        {
            MinusbuchungServiceRequest
                = minusbuchungServiceRequest ?? throw new ArgumentNullException(nameof(minusbuchungServiceRequest));
        }

        public event Action OnLagerPlatzSelected;

        #region [ IMinusbuchung Implmentation ]

        public WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> BuchungArtikel
        {
            get => buchungArtikel;
            // Any non-null assignment starts a booking, even if the same article is set again;
            // LagerPlatz must already be set, or PerformMinusbuchung throws on LagerPlatz.Key.
            set
            {
                Set(ref buchungArtikel, value);
                if (value != null)
                {
                    PerformMinusbuchung();
                }
            }
        }

        public WarenLagerPlatz LagerPlatz
        {
            get => lagerPlatz;
            // Only non-null places raise the event, so clearing the place in ResetAfterBuchung
            // does not trigger navigation.
            set
            {
                Set(ref lagerPlatz, value);
                if (value != null)
                {
                    OnLagerPlatzSelected?.Invoke();
                }
            }
        }

        public string Comment { get; set; }

        public IMinusbuchungServiceRequest MinusbuchungServiceRequest { get; }

        public SingleWarenBuchung CurrentWarenBuchung
        {
            get => currentWarenBuchung;
            set => Set(ref currentWarenBuchung, value);
        }

        /// <summary>
        /// BuchungArtikel is not cleared here; the next booking starts when an article is assigned
        /// again.
        /// </summary>
        public void ResetAfterBuchung()
        {
            LagerPlatz = null;
            CurrentWarenBuchung = null;
            MinusbuchungServiceRequest.Reset();
            Comment = null;
        }

        #endregion

        #region [ Private Methods ]

        private void PerformMinusbuchung()
        {
            CreateWarenBuchung();
            MinusbuchungServiceRequest.WarenBuchung = CurrentWarenBuchung;
            MinusbuchungServiceRequest.LagerPlatzKey = LagerPlatz.Key;
            MinusbuchungServiceRequest.Refresh();
        }

        private void CreateWarenBuchung()
        {
            // Comment is copied at this moment, so it is included only if it was set before the
            // article was assigned.
            var currentArtikelInfo = new SingleWarenBuchung
            {
                ArtikelInfo = BuchungArtikel.ArtikelInfo,
                Kommentar = Comment
            };
            CurrentWarenBuchung = currentArtikelInfo;
        }

        #endregion
    }
}
