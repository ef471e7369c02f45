/*
 * Two abstract bases for pages where the user scans or types a storage place or article and
 * submits it. The outer base holds the input text and runs a submit command that is enabled only
 * for non-blank text. Submitting sends the text as the name of a place request and leaves success
 * and failure to subclasses, whose handlers are attached only between OnAppearing and
 * OnDisappearing. The inner base adds a list of empty places for the current article, reloaded on
 * each appearance, whose selected row may fill the input when the user's options and rights allow
 * it. It also adds a comment whose storage is left to subclasses.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class SelectLagerPlatzViewModel : ExecuteWorkflowsPage
    {
        private string artikelOrLagerPlatz;
        private string lagerPlatzTitle;
        private string submitButtonText;

        protected SelectLagerPlatzViewModel(IPageViewModelParams parameters,
                                            ILagerPlatzServiceRequest selectLagerPlatz) : base(parameters)
        {
            // Both constructors share the setup in CreateConstructor, so any added constructor
            // needs to call it as well.
            CreateConstructor(selectLagerPlatz);
        }

        protected SelectLagerPlatzViewModel(IPageViewModelParams parameters,
                                            ILagerPlatzServiceRequest selectLagerPlatz,
                                            IGetWorkflowsServiceRequest getWorkflowsServiceRequest,
                                            params WorkflowObjectId[] workflowObjectIds) : base(parameters,
                                                                                                getWorkflowsServiceRequest,
                                                                                                workflowObjectIds)
        {
            CreateConstructor(selectLagerPlatz);
        }

        public ILagerPlatzServiceRequest LagerPlatzServiceRequest { get; set; }

        public string ArtikelOrLagerPlatz
        {
            get => artikelOrLagerPlatz;
            set
            {
                Set(ref artikelOrLagerPlatz, value);

                // Re-evaluates the submit command so its enabled state follows each text change.
                SubmitArtikelOrLagerPlatzCommand.OnCanExecuteChanged();
            }
        }

        public string LagerPlatzTitle
        {
            get => lagerPlatzTitle;
            set => Set(ref lagerPlatzTitle, value);
        }

        public string SubmitButtonText
        {
            get => submitButtonText;
            set => Set(ref submitButtonText, value);
        }

        public RelayCommand SubmitArtikelOrLagerPlatzCommand { get; set; }

        public bool IsSubmitArtikelOrLagerPlatzButtonEnabled()
        {
            // Null, empty and whitespace-only text, for example "  ", disable submission.
            if (string.IsNullOrWhiteSpace(ArtikelOrLagerPlatz)) return false;

            return true;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Attached on every appearance and removed on every disappearance, so a page shown
            // twice does not handle one result twice.
            LagerPlatzServiceRequest.OnSucceeded += LagerPlatz_OnSucceeded;
            LagerPlatzServiceRequest.OnThrewException += LagerPlatz_OnThrewException;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            LagerPlatzServiceRequest.OnSucceeded -= LagerPlatz_OnSucceeded;
            LagerPlatzServiceRequest.OnThrewException -= LagerPlatz_OnThrewException;
        }

        protected abstract void LagerPlatz_OnSucceeded();

        protected abstract void LagerPlatz_OnThrewException(Exception e);

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanner input replaces the text and submits at once; ExecuteIfCan skips blank input,
            // leaving the text set but sending no request.
            ArtikelOrLagerPlatz = input;
            SubmitArtikelOrLagerPlatzCommand.ExecuteIfCan(null);
        }

        protected virtual void SubmitArtikelOrLagerPlatz()
        {
            // The request searches by name; results arrive through the handlers attached in
            // OnAppearing, not as a return value.
            LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
            LagerPlatzServiceRequest.Refresh();
        }

        /// <summary>
        /// No workflow object is tied to this page unless a subclass overrides this.
        /// </summary>
        protected override Model.KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) => null;

        private void CreateConstructor(ILagerPlatzServiceRequest selectLagerPlatz)
        {
            LagerPlatzServiceRequest = selectLagerPlatz ?? throw new ArgumentNullException(nameof(selectLagerPlatz));

            DoPlayReadySoundOnAppearing = true;

            // The focus target is identified by the input property's name.
            DesiredFocusIdentifier = nameof(ArtikelOrLagerPlatz);

            SubmitArtikelOrLagerPlatzCommand = CreateCommand(SubmitArtikelOrLagerPlatz, IsSubmitArtikelOrLagerPlatzButtonEnabled,
                                                             nameof(SubmitArtikelOrLagerPlatzCommand));
        }
    }

    public abstract class
        SelectLagerPlatzWithEmptyListViewModel : SelectLagerPlatzViewModel
    {
        /// <summary>
        /// The place request is taken from selectLagerPlatz; when selectLagerPlatz is null, the
        /// base constructor already throws ArgumentNullException with that parameter name before
        /// CreateConstructor runs.
        /// </summary>
        protected SelectLagerPlatzWithEmptyListViewModel(IPageViewModelParams parameters,
                                                 ISelectLagerPlatz selectLagerPlatz) :
            base(
                parameters, selectLagerPlatz?.LagerPlatz)
        {
            CreateConstructor(selectLagerPlatz);
        }
        protected SelectLagerPlatzWithEmptyListViewModel(IPageViewModelParams parameters,
                                                 ISelectLagerPlatz selectLagerPlatz,
                                                 IGetWorkflowsServiceRequest getWorkflowsServiceRequest,
                                                 params WorkflowObjectId[] workflowObjectIds) :
            base(parameters,
                 selectLagerPlatz?.LagerPlatz,
                 getWorkflowsServiceRequest,
                 workflowObjectIds)
        {
            CreateConstructor(selectLagerPlatz);
        }

        public ISelectLagerPlatz SelectLagerPlatz { get; set; }

        public ServiceListRequestListViewModel<WarenLagerPlatzVorschlag, LeererPlatzViewModel> LeerePlaetzeViewModel { get; set; }

        public string CommentTitle { get; set; }

        public string Instruction { get; set; }

        /// <summary>
        /// Reading and writing are delegated to subclasses, so the text can live outside this view
        /// model.
        /// </summary>
        public string Comment
        {
            get => GetComment();
            set => SetComment(value);
        }

        /// <summary>
        /// Supplies the article whose empty places are loaded; when unset, article id 0 is used.
        /// </summary>
        public Func<int> CurrentArtikelId { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Exceptions from the empty-places request go to HandleInfoListException, which drops
            // the not-found case.
            SelectLagerPlatz.LeerePlaetzeFuerArtikel.OnThrewException += HandleInfoListException;

            SelectLagerPlatz.LeerePlaetzeFuerArtikel.ArtikelId = CurrentArtikelId?.Invoke() ?? 0;
            // Reloaded on each appearance, with the article id set first so that this load uses
            // it.
            SelectLagerPlatz.LeerePlaetzeFuerArtikel.Refresh();

            LeerePlaetzeViewModel.OnSelectedItemChanged += PlaetzeViewModel_OnSelectedItemChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            SelectLagerPlatz.LeerePlaetzeFuerArtikel.OnThrewException -= HandleInfoListException;

            LeerePlaetzeViewModel.OnSelectedItemChanged -= PlaetzeViewModel_OnSelectedItemChanged;
        }

        protected void HandleInfoListException(Exception e)
        {
            // Exact type match: only NotFoundException itself is ignored; everything else reaches
            // the general handler.
            if (e.GetType() != typeof(NotFoundException)) ExceptionHandler.HandleException(e);
        }

        protected abstract string GetComment();

        protected abstract void SetComment(string value);

        protected void PlaetzeViewModel_OnSelectedItemChanged(LeererPlatzViewModel lagerplatz)
        {
            // Returns for a cleared selection or a row without a place; if clearing the selection
            // below raises this handler again with null, this check ends it.
            if (lagerplatz?.Platz == null) return;

            // Both the user's touch option and the matching right are required, and a null
            // anywhere in the chain counts as false; filling the input only enables the submit
            // command and does not submit.
            if (UserStateViewModel?.UserState?.Options?.IstSelectPlatzByTouch == true &&
                UserStateViewModel?.UserState?.HasRight(MobileRechtKey.SelectPlatzByTouch) == true)
                ArtikelOrLagerPlatz = lagerplatz.Platz.Name;
            // The selection is cleared whether or not the input was filled.
            UnsetSelectedListItem();
        }

        protected virtual void UnsetSelectedListItem()
        {
            LeerePlaetzeViewModel.SelectedItem = null;
        }

        private void CreateConstructor(ISelectLagerPlatz selectLagerPlatz)
        {
            SelectLagerPlatz = selectLagerPlatz ?? throw new ArgumentNullException(nameof(selectLagerPlatz));

            // The list view model is bound to the same empty-places request that OnAppearing
            // refreshes.
            LeerePlaetzeViewModel = CreateSubViewModel<ServiceListRequestListViewModel
                <WarenLagerPlatzVorschlag, LeererPlatzViewModel>>(SelectLagerPlatz.LeerePlaetzeFuerArtikel);
        }
    }
}
