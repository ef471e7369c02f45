/*
 * Holds the state of one stock-addition booking: the chosen article, the target storage location
 * and an optional comment. Setting a non-null BuchungArtikel raises OnArtikelSelected. Setting a
 * non-null LagerPlatz immediately builds a SingleWarenBuchung from the article info and the
 * current Comment, hands it and the location key to the service request, and calls Refresh. The
 * article and the comment must therefore be set before the location. ResetAfterBuchung clears the
 * location, the booking, the request and the comment, but keeps the article.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    using System;
    using CYLATRO.WMS.MobileApp.Annotations;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung;

    public class Plusbuchung : DomainModel, IPlusbuchung
    {
        private WarenLagerPlatz lagerPlatz;
        private WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel;
        private SingleWarenBuchung currentWarenBuchung;
       
        public Plusbuchung([NotNull] IPlusbuchungServiceRequest plusbuchungServiceRequest)
        {
            this.PlusbuchungServiceRequest = plusbuchungServiceRequest ?? throw new ArgumentNullException(nameof(plusbuchungServiceRequest));
        }

        public event Action OnArtikelSelected;

        public WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> BuchungArtikel
        {
            get => this.buchungArtikel;
            set
            {
                this.Set(ref this.buchungArtikel, value, false, nameof(this.BuchungArtikel));

                // Clearing the article only stores null and raises no OnArtikelSelected, so
                // listeners do not navigate on a reset.
                if (value == null)
                {
                    return;
                }

                this.OnArtikelSelected?.Invoke();
            }
        }

        public WarenLagerPlatz LagerPlatz
        {
            get => this.lagerPlatz;
            set
            {
                this.Set(ref this.lagerPlatz, value, false, nameof(this.LagerPlatz));

                // A null location, as written by ResetAfterBuchung, is only stored and starts no
                // booking, so resetting can never send a request.
                if (value == null)
                {
                    return;
                }

                this.PerformPlusbuchung();
            }
        }

        public string Comment { get; set; }

        public IPlusbuchungServiceRequest PlusbuchungServiceRequest { get; }

        public SingleWarenBuchung CurrentWarenBuchung
        {
            get => this.currentWarenBuchung;
            set => this.Set(ref this.currentWarenBuchung, value, false, nameof(this.CurrentWarenBuchung));
        }

        public void ResetAfterBuchung()
        {
            // Clearing LagerPlatz through its setter takes the null branch, so no booking is
            // triggered. BuchungArtikel is left unchanged.
            this.LagerPlatz = null;
            this.CurrentWarenBuchung = null;
            this.PlusbuchungServiceRequest.Reset();
            this.Comment = null;
        }

        private void PerformPlusbuchung()
        {
            this.CreateWarenBuchung();
            // The new booking and the location key must both be on the request before Refresh is
            // called.
            this.PlusbuchungServiceRequest.WarenBuchung = this.CurrentWarenBuchung;
            this.PlusbuchungServiceRequest.LagerPlatzKey = this.LagerPlatz.Key;
            this.PlusbuchungServiceRequest.Refresh();
        }

        private void CreateWarenBuchung()
        {
            // Reads BuchungArtikel.ArtikelInfo without a null check, so an article must already be
            // chosen. Kommentar takes whatever Comment holds at this moment.
            this.CurrentWarenBuchung = new SingleWarenBuchung
            {
                ArtikelInfo = this.BuchungArtikel.ArtikelInfo,
                Kommentar = this.Comment
            };
        }
    }
}
