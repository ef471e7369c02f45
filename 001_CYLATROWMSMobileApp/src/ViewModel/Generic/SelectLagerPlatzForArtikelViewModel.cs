using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic {
    /// <summary>
    /// Diese Klasse kann verwendet werden, um bei der Eingabe von Artikel-Lagerplätzen z.B. die Auswahl/Eingabe eines Lagerplatzes abzubilden.
    /// </summary>
    public abstract class SelectLagerPlatzForArtikelViewModel : SelectLagerPlatzWithEmptyListViewModel {

        /// <summary>
        /// Diese Methode ruft die ID des aktuellen Artikels ab, für den ein Lagerplatz gewählt wird.
        /// </summary>
        /// <returns>Gibt die ID des aktuellen Artikels zurück.</returns>
        protected abstract int GetCurrentArtikelId();


        /// <summary>
        /// Diese Methode wird genutzt, um den Default Constructor zu erstellen.
        /// </summary>
        /// <param name="parameters">Der Parameter, mit dem der Konstruktor der Basisklasse <see cref="PageViewModel"/> aufgerufen wird.</param>
        /// <param name="selectLagerPlatz">Die Implementierung der benötigten Service Requests und der jeweiligen zusätzlich benötigten Listenelemente.</param>
        protected SelectLagerPlatzForArtikelViewModel(IPageViewModelParams parameters, ISelectLagerPlatz selectLagerPlatz) :
            base(parameters, selectLagerPlatz) {
            // BelegtePlaetzeViewModel must exist before OnAppearing subscribes to its selection
            // event.
            CreateConstructor();
        }


        /// <summary>
        /// Diese Methode wird genutzt, um den sekundären Constructor zu erstellen.
        /// </summary>
        /// <param name="parameters">Der Parameter, mit dem der Konstruktor der Basisklasse <see cref="PageViewModel"/> aufgerufen wird.</param>
        /// <param name="selectLagerPlatz">Die Implementierung der benötigten Service Requests und der jeweiligen zusätzlich benötigten Listenelemente.</param>
        /// <param name="getWorkflowsServiceRequest">
        /// Der <see cref="IGetWorkflowsServiceRequest"/>, mit dem bei Bedarf die benötigten Informationen der diversen Workflows angefragt werden können.
        /// Bei Bedarf kann auch ein anderer <see cref="IGetWorkflowsServiceRequest"/> übergeben werden.
        /// </param>
        protected SelectLagerPlatzForArtikelViewModel(IPageViewModelParams parameters, ISelectLagerPlatz selectLagerPlatz, IGetWorkflowsServiceRequest getWorkflowsServiceRequest) :
            base(parameters, selectLagerPlatz, getWorkflowsServiceRequest, WorkflowObjectId.ArtikelNummer) {
            // ArtikelNummer is registered as the workflow object, and GetCurrentObjekt provides
            // its value.
            CreateConstructor();
        }


        /// <summary>
        /// Die Liste der Lagerplätze, auf denen der aktuelle Artikel bereits liegt.
        /// </summary>
        public ServiceListRequestListViewModel<Model.WarenLagerPlatz.WarenLagerPlatzVorschlag, BelegterPlatzViewModel> BelegtePlaetzeViewModel { get; set; }

        /// <summary>
        /// The item id has to be set before Refresh, so the occupied locations are loaded for the
        /// current item.
        /// </summary>
        protected override void OnAppearing(bool isPushed) {
            // Register to artikel event
            SelectLagerPlatz.BelegtePlaetzeMitArtikel.OnThrewException += HandleInfoListException;

            // Provide the current artikel id and load the occupied places for it
            CurrentArtikelId += GetCurrentArtikelId;
            // With no current item the id is 0, and the request is still refreshed with it.
            var artikelId = GetCurrentArtikelId();
            SelectLagerPlatz.BelegtePlaetzeMitArtikel.ArtikelId = artikelId;
            SelectLagerPlatz.BelegtePlaetzeMitArtikel.Refresh();

            // Register our events
            BelegtePlaetzeViewModel.OnSelectedItemChanged += PlaetzeViewModel_OnSelectedItemChanged;

            // The base runs last, after the occupied list request and the event handlers are set
            // up.
            base.OnAppearing(isPushed);
        }

        protected override void OnDisappearing(bool isPopped) {
            base.OnDisappearing(isPopped);

            // Unregister from events
            SelectLagerPlatz.BelegtePlaetzeMitArtikel.OnThrewException -= HandleInfoListException;
            // This must match the += in OnAppearing, or each appearance adds one more delegate.
            CurrentArtikelId -= GetCurrentArtikelId;

            BelegtePlaetzeViewModel.OnSelectedItemChanged -= PlaetzeViewModel_OnSelectedItemChanged;
        }

        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) {
            // The result is the same for every workflow object id, because only the item number is
            // registered.
            return new KeyObject(GetCurrentArtikelId());
        }

        protected override void UnsetSelectedListItem() {
            base.UnsetSelectedListItem();
            // The selection in the occupied locations list is cleared as well, so no location
            // stays selected after a reset.
            BelegtePlaetzeViewModel.SelectedItem = null;
        }

        /// <summary>
        /// Diese Methode wird genutzt, um den eigentlichen Konstrukor für die verschiedenen Konstruktoren anzulegen. Somit redundanter Code vermieden wird.
        /// </summary>
        private void CreateConstructor() {
            BelegtePlaetzeViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Model.WarenLagerPlatz.WarenLagerPlatzVorschlag, BelegterPlatzViewModel>>(SelectLagerPlatz.BelegtePlaetzeMitArtikel);
        }

    }
}
