/*
 * Abstract base for picking domain models. It holds the current pick data and article info, passes
 * create-list and overview requests on as events, and sends a delete request for the current pick
 * list. Subclasses supply PickArtikelFinished and can replace pick data through SetPickDaten
 * without raising OnPickDataChanged.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public abstract class Kommissionierung : DomainModel, IPickDomain
    {
        private PickDaten pickDaten;
        private PickArtikelInfo pickArtikelInfo;

        protected Kommissionierung(
            IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest)
        {
            DeleteWms2LightServiceRequest = deleteWms2LightServiceRequest ?? throw new ArgumentNullException(nameof(deleteWms2LightServiceRequest));
        }

        public event Action OnPickDataChanged;
        public event Action OnCreatePickliste;
        public event Action OnOverviewRequested;

        public IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }

        public PickDaten PickDaten
        {
            get => pickDaten;
            set
            {
                Set(ref pickDaten, value);
                // OnPickDataChanged fires on every non-null assignment, even if unchanged;
                // assigning null changes the value without the event.
                if (value != null)
                {
                    OnPickDataChanged?.Invoke();
                }
            }
        }
        public PickArtikelInfo PickArtikelInfo
        {
            get => pickArtikelInfo;
            set => Set(ref pickArtikelInfo, value);
        }

        public void CreatePickliste()
        {
            OnCreatePickliste?.Invoke();
        }

        public void OverviewRequested()
        {
            OnOverviewRequested?.Invoke();
        }

        /// <summary>
        /// Does nothing without pick data; otherwise sends the list's PicklisteKey as PicklisteId.
        /// </summary>
        public void DeleteWms2Light()
        {
            if(PickDaten !=null)
            {
                DeleteWms2LightServiceRequest.PicklisteId = PickDaten.PicklisteKey;
                DeleteWms2LightServiceRequest.Refresh();
            }
        }
        /// <summary>
        /// Writes the field directly, so neither Set's notification nor OnPickDataChanged is
        /// raised.
        /// </summary>
        protected void SetPickDaten(PickDaten value)
        {
            pickDaten = value;
        }

        public abstract void PickArtikelFinished();

    }
}
