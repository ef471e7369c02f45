/*
 * Holds the choices made during one article-condition booking: storage location, article,
 * condition, comment and the pending booking. The setters for location, article and condition,
 * together with SeriennummernEntered, raise the events that move the controller to the next page.
 * PerformChangeArtikelzustand turns the collected state into a change request and starts it.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
    public class ArtikelzustandDomain : DomainModel, IArtikelzustandDomain
    {
        private WarenLagerPlatz lagerPlatz;
        private Zustand artikelZustand;
        private ArtikelWithZustandAufWarenLagerPlatzItem currentArtikel;

        public ArtikelzustandDomain(IChangeArtikelZustandServiceRequest changeArtikelZustandServiceRequest)
        {
            ChangeArtikelZustandServiceRequest = changeArtikelZustandServiceRequest ?? throw new ArgumentNullException(nameof(changeArtikelZustandServiceRequest));
        }

        /// <summary>
        /// Raised only for non-null values, so resetting a choice to null clears it without moving
        /// the workflow.
        /// </summary>
        public event Action OnLagerPlatzSelected;
        public event Action OnArtikelSelected;
        public event Action OnZustandSelected;
        public event Action OnSeriennummernEntered;

        public WarenLagerPlatz LagerPlatz
        {
            get => lagerPlatz;
            set
            {
                Set(ref lagerPlatz, value);

                // Besonderheit bei SelectLagerplatz:
                // Wenn jemand auf das Refresh-Pfeil-Icon klickt, wird ein erneuter RaceCondition ausgelöst
                // Lösung: Wenn ein gültiger Lagerplatz ausgewählt wurde, den OnLagerplatzSelected-Event feuern
                if (value != null)
                {
                    // Fires on every non-null assignment, even when the same location is set
                    // again, because the call does not depend on whether Set saw a change.
                    OnLagerPlatzSelected?.Invoke();
                }
            }
        }

        public WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> CurrentWarenBuchung { get; set; }

        public ArtikelWithZustandAufWarenLagerPlatzItem CurrentArtikel
        {
            get => currentArtikel;
            set
            {
                Set(ref currentArtikel, value);

                // Besonderheit bei SelectArtikel:
                // Wenn jemand von SelectSeriennummer zurücknavigiert wird, kann der ViewModel.Reset() nicht im GoBackCommand (Im ViewModel) ausgeführt werden.
                // Stattdessen wird der Ausgewählte Artikel zurückgesetzt (null)
                // Damit kann auf dieses Szenario geprüft werden und das ViewModel kann wie gewohnt resettet werden
                if (value != null)
                {
                    // Fires on every non-null assignment, whether or not the value actually
                    // changed.
                    OnArtikelSelected?.Invoke();
                }
            }
        }

        public string Comment { get; set; }

        public Zustand ArtikelZustand
        {
            get => artikelZustand;
            set
            {
                Set(ref artikelZustand, value);

                if (value != null)
                {
                    // Setting the condition is what triggers the booking path in the controller.
                    OnZustandSelected?.Invoke();
                }
            }
        }
   
        public IChangeArtikelZustandServiceRequest ChangeArtikelZustandServiceRequest { get; }

        public bool EditRetourePos {get; set;}

        public void SeriennummernEntered()
        {
            OnSeriennummernEntered?.Invoke();
        }

        /// <summary>
        /// Only the pending booking and the request are cleared; storage location, article,
        /// condition, comment and EditRetourePos keep their values.
        /// </summary>
        public void ResetAfterBuchung()
        {
            CurrentWarenBuchung = null;
            ChangeArtikelZustandServiceRequest.Reset();
        }

        /// <summary>
        /// LagerPlatz, ArtikelZustand, CurrentWarenBuchung and CurrentArtikel must all be set
        /// beforehand, or this throws a NullReferenceException.
        /// </summary>
        public void PerformChangeArtikelzustand()
        {
            // All request fields are assigned before Refresh, since the request is built from them
            // when it runs.
            ChangeArtikelZustandServiceRequest.WarenBuchung = CreateWarenBuchung();
            ChangeArtikelZustandServiceRequest.WarenLagerPlatz = LagerPlatz.Key;
            ChangeArtikelZustandServiceRequest.ArtikelZustand = ArtikelZustand.Key;

            ChangeArtikelZustandServiceRequest.Refresh();
        }

        /// <summary>
        /// Serial numbers come from the pending booking's article info, while the return position
        /// comes from the selected article.
        /// </summary>
        private WarenBuchungArtikelZustand CreateWarenBuchung()
        {
            return new WarenBuchungArtikelZustand
            {
                ArtikelInfo = CurrentWarenBuchung.ArtikelInfo,
                Kommentar = Comment,
                RetourePos  = CurrentArtikel.RetourePosition,
                Seriennummern = CurrentWarenBuchung.ArtikelInfo.Seriennummern,
                ChangeRetourePos = EditRetourePos,       
            };
        }
    }
}
