using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic {
    /// <summary>
    /// Diese Klasse kann verwendet werden, um z.B. eine Artikelbewegung im Wareneingang oder eine Umlagerung, bei der ein Artikel benötigt wird, 
    /// abzubilden.
    /// </summary>
    /// <typeparam name="TArtikel">
    /// Der Typ des Artikels, der in diesem Workflow benötigt wird. Dieser kann z.B. <see cref="Artikel"/> oder <see cref="ArtikelAufPlatzMitMhdChargen"/> sein, je
    /// nachdem um welche Art des Workflows es sich bei der Subklasse dieses Page View Modells handelt.
    /// </typeparam>
    /// <typeparam name="TArtikelInfo">
    /// Der Typ der Info des Artikels. Wenn es sich z.B. um eine Umlagerung handelt, wird hier <see cref="WarenBuchungArtikelInfoFuUmlagerung"/> übergeben.
    /// Handelt es sich dabei z.B. um einen Wareneingang, wird <see cref="WarenBuchungArtikelInfoFuWareneingang"/> übergeben.
    /// </typeparam>
    public abstract class SelectArtikelViewModel<TArtikel, TArtikelInfo> : ExecuteWorkflowsPage
        where TArtikel : Model.Artikel.Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new() {

        /// <summary>
        /// Diese Methode wird aufgerufen, sobald ein Artikel erfolgreich eingelesen wurde und ein funktionsspezifisches View Model erstellt werden soll.
        /// </summary>
        /// <param name="buchungArtikel">Der <see cref="WarenBuchungArtikel{TArtikel,TArtikelInfo}"/>, mit dem ein funktionsspezifisches View Model erstellt werden soll.</param>
        protected abstract void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        /// <summary>
        /// Diese Methode wird genutzt, um den Default Constructor zu erstellen.
        /// </summary>
        /// <param name="parameters">Der Parameter, mit dem der Konstruktor der Basisklasse <see cref="PageViewModel"/> aufgerufen wird.</param>
        protected SelectArtikelViewModel(IPageViewModelParams parameters) : base(parameters) {
            // Both constructors share this setup, so the ArtikelEingabe sub view model exists
            // before any lifecycle method or Bluetooth input can reach it.
            CreateConstructor();
        }

        /// <summary>
        /// Diese Methode wird genutzt, um den sekundären Constructor zu erstellen.
        /// </summary>
        /// <param name="parameters">Der Parameter, mit dem der Konstruktor der Basisklasse <see cref="PageViewModel"/> aufgerufen wird.</param>
        /// <param name="getWorkflowsServiceRequest">
        /// Der <see cref="IGetWorkflowsServiceRequest"/>, mit dem bei Bedarf die benötigten Informationen der diversen Workflows angefragt werden können.
        /// Bei Bedarf kann auch ein anderer <see cref="IGetWorkflowsServiceRequest"/> übergeben werden.
        /// </param>
        /// <param name="workflowObjectIds">
        /// Ein oder mehrere IDs <see cref="WorkflowObjectId"/>, welche Objektart die ID repräsentiert, also Artikel, Kunde, Lieferadresse, Warenverbringung etc.
        /// In der Methode <see cref="GetCurrentObjekt(WorkflowObjectId)"/> kann die jeweils aktuell eingestellte ID für den angefragten Typ an Objekt abgerufen werden.
        /// </param>
        protected SelectArtikelViewModel(IPageViewModelParams parameters, IGetWorkflowsServiceRequest getWorkflowsServiceRequest, params WorkflowObjectId[] workflowObjectIds) :
            base(parameters, getWorkflowsServiceRequest, workflowObjectIds) {
            // The object ids go to the base class, but GetCurrentObjekt below always returns null,
            // so no current object is reported for them here.
            CreateConstructor();
        }

        /// <inheritdoc cref="ArtikelEingabeViewModel{TArtikel,TArtikelInfo}" />
        public ArtikelEingabeViewModel<TArtikel, TArtikelInfo> ArtikelEingabe { get; set; }

        /// <inheritdoc cref="PageViewModel.OnAppearing(bool)" />
        protected override void OnAppearing(bool isPushed) {
            base.OnAppearing(isPushed);
            // Subscribing on appearing and unsubscribing on disappearing keeps exactly one handler
            // attached. A hidden page then never reacts to a finished input, and a page shown
            // again does not get a second handler.
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
        }

        /// <inheritdoc cref="PageViewModel.OnDisappearing(bool)" />
        protected override void OnDisappearing(bool isPopped) {
            base.OnDisappearing(isPopped);
            // This must match the subscription in OnAppearing. If it is left out, every later
            // appearance adds one more handler call per finished input.
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
        }

        /// <inheritdoc cref="PageViewModel.HandleBluetoothInputInMainThread(string)" />
        protected override void HandleBluetoothInputInMainThread(string input) {
            // All scanner input goes straight to the item input. This page has no other field a
            // scan could fill.
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <inheritdoc cref="ExecuteWorkflowsPage.GetCurrentObjekt(WorkflowObjectId)" />
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) {
            // This page links no current object to the workflow ids, whatever id is asked for.
            return null;
        }

        /// <summary>
        /// Diese Methode wird genutzt, um den eigentlichen Konstrukor für die verschiedenen Konstruktoren anzulegen. Somit redundanter Code vermieden wird.
        /// </summary>
        private void CreateConstructor() {
            // CreateSubViewModel belongs to the base class, so it can only be called once the base
            // constructor has run.
            DoPlayReadySoundOnAppearing = true;
            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<TArtikel, TArtikelInfo>>();
            // The first focus goes to the item number field, so the next scan or keyboard entry
            // lands there.
            DesiredFocusIdentifier = nameof(ArtikelEingabe.ArtikelNummer);
        }
    }
}
