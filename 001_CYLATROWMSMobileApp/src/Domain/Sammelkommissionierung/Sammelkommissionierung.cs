/*
 * Extends the picking flow for collective picking: finishing an article sends the current
 * PickArtikelInfo and picklist key through PickArtikelServiceRequest. On success the returned
 * PickDaten replaces the current data and PickArtikelInfo is cleared. When the result has no
 * picklist position but a positive key, that key is recorded as the last picked picklist. The
 * success handler is attached in the constructor and detached in Dispose.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using IPickArtikelServiceRequest = CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IPickArtikelServiceRequest;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public sealed class Sammelkommissionierung : Kommissionierung, ISammelkommissionierung
    {
        private readonly ILocalizationProvider localizationProvider;

        /// <summary>
        /// Stays null until a pick result arrives with no position and a positive picklist key.
        /// </summary>
        private int? lastPickedPicklistenKey;

        public Sammelkommissionierung(ILocalizationProvider localizationProvider, IPickArtikelServiceRequest pickArtikelServiceRequest, IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest)
            : base(deleteWms2LightServiceRequest)
        {
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            PickArtikelServiceRequest = pickArtikelServiceRequest ?? throw new ArgumentNullException(nameof(pickArtikelServiceRequest));
            
            PickArtikelServiceRequest.OnSucceeded += PickArtikelServiceRequest_OnSucceeded;
        }
        
        public IPickArtikelServiceRequest PickArtikelServiceRequest { get; }

        public int? LastPickedPicklistenKey
        {
            get => lastPickedPicklistenKey;
            set => Set(ref lastPickedPicklistenKey, value);
        }

        public override void PickArtikelFinished()
        {
            PerformPick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler attached in the constructor so that the request no longer
                // updates this object.
                PickArtikelServiceRequest.OnSucceeded -= PickArtikelServiceRequest_OnSucceeded;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// PickDaten must not be null here, because its PicklisteKey is read before the request is
        /// sent.
        /// </summary>
        private void PerformPick()
        {
            PickArtikelServiceRequest.ArtikelInfo = PickArtikelInfo;
            PickArtikelServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            PickArtikelServiceRequest.Refresh();
        }

        private void PickArtikelServiceRequest_OnSucceeded()
        {
            PickDaten pickDaten = PickArtikelServiceRequest?.Result;
            
            if (pickDaten == null)
            {
                return;
            }

            // For example, a result with PicklisteKey 12 and no position sets the key to 12. A key
            // of 0, or a result that still has a position, leaves the last key unchanged.
            if (pickDaten.PicklistenPos == null && pickDaten.PicklisteKey > 0)
            {
                LastPickedPicklistenKey = pickDaten.PicklisteKey;
            }
            
            // The info is cleared before PickDaten is replaced, so the next pick starts with no
            // article info.
            PickArtikelInfo = null;
            PickDaten = pickDaten;
        }
    }
}
