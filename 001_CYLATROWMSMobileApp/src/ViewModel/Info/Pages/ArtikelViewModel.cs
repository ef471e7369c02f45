/*
 * Shows one article's information on a page (details, storage places, box places, the default
 * place editor and images) on top of the workflows the base page offers for articles. Setting
 * CurrentArtikel writes the article's key into every list request and into the info domain's
 * change and delete requests. OnAppearing repeats that step, attaches the event handlers and
 * refreshes all four lists and both single requests. The results for the default place and for the
 * storage areas are pushed into the ArtikelVorgabe sub view model. A row chosen in details,
 * storage places or boxes is handed to the info domain, and the selection is then cleared.
 */
using System;
using System.Collections.ObjectModel;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ArtikelViewModel : ExecuteWorkflowsPage
    {
        /// <summary>
        /// Backing field for CurrentArtikel; while it is null, UpdateServiceRequestsWithArtikel
        /// gives every request the id 0.
        /// </summary>
        private Artikel currentArtikel;

        /// <summary>
        /// Each injected dependency checked here throws ArgumentNullException when null; the base
        /// is told to offer workflows for WorkflowObjectId.Artikel, and GetCurrentObjekt supplies
        /// the object they run on.
        /// </summary>
        public ArtikelViewModel(
            IPageViewModelParams parameters,
            IInfoDomain infoDomain,
            IGetVorgabeplatzByArtikelServiceRequest getVorgabeplatzByArtikelServiceRequest,
            IGetWarenLagerBereichServiceRequest getWarenLagerBereichServiceRequest,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest)
            : base(parameters, getWorkflowsServiceRequest, WorkflowObjectId.Artikel)
        {
            this.InfoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            this.GetVorgabeplatzByArtikelServiceRequest = getVorgabeplatzByArtikelServiceRequest
                                                          ?? throw new ArgumentNullException(
                                                              nameof(getVorgabeplatzByArtikelServiceRequest));
            this.GetWarenLagerBereichServiceRequest =
                getWarenLagerBereichServiceRequest ??
                throw new ArgumentNullException(nameof(getWarenLagerBereichServiceRequest));
            // Each list sub view model brings its own request type; its ServiceListRequest gets
            // the article id only in UpdateServiceRequestsWithArtikel, so nothing is loaded during
            // construction.
            this.ArtikelDetails =
                this.CreateSubViewModel<ServiceListRequestListViewModel<ArtikelDetail, ArtikelDetailViewModel, IFindArtikelDetails>>();
            this.LagerPlatzViewModels =
                this.CreateSubViewModel<ServiceListRequestListViewModel<Model.WarenLagerPlatz.WarenLagerPlatzArtikel,
                    WarenLagerPlatzArtikelViewModel, IFindAllWarenLagerPlatzByArtikel>>();
            this.BoxPlatzViewModels =
                this.CreateSubViewModel<ServiceListRequestListViewModel<Model.BoxPlatz.BoxPlatzArtikel,
                    BoxPlatzArtikelViewModel, IFindBoxByArtikel>>();
            this.ArtikelVorgabe = this.CreateSubViewModel<ArtikelVorgabeViewModel>();
            // ArtikelVorgabe works on the info domain's change and delete requests, the same
            // instances whose ArtikelId UpdateServiceRequestsWithArtikel keeps in step with the
            // current article.
            this.ArtikelVorgabe.ChangeVorgabeplatzServiceRequest = infoDomain.ChangeVorgabeplatzServiceRequest;
            this.ArtikelVorgabe.DeleteVorgabeplatzServiceRequest = infoDomain.DeleteVorgabeplatzServiceRequest;

            var artikelInfoTitle = this.LocalizationProvider.Localize("Info_Artikel_Info_Title");
            var lagerplatzInfoTitle = this.LocalizationProvider.Localize("Info_Artikel_Lagerplatz_Title");
            var boxplatzInfoTitle = this.LocalizationProvider.Localize("Info_Artikel_Boxplatz_Title");
            var vorgabeInfoTitle = this.LocalizationProvider.Localize("Info_Vorgabe_Vorgabeplatz_Title");
            // The titles are built in the same order as ArtikelInfoViews below (details, storage
            // places, boxes, default place), so index 2 of both, for example, belongs to the
            // boxes; reorder both collections together.
            this.ArtikelInfoViewsTitle = new ObservableRangeCollection<string>
            {
                artikelInfoTitle,
                lagerplatzInfoTitle,
                boxplatzInfoTitle,
                vorgabeInfoTitle
            };

            this.ArtikelInfoViews = new ObservableRangeCollection<BaseViewModel>
            {
                this.ArtikelDetails,
                this.LagerPlatzViewModels,
                this.BoxPlatzViewModels,
                this.ArtikelVorgabe,
            };

            // The image list is kept outside ArtikelInfoViews and has no entry in the title
            // collection.
            this.ArtikelImageViews =
                this.CreateSubViewModel<ServiceListRequestListViewModel<Image, BaseViewModels.ImageViewModel, IImageServiceRequest>>();

            this.Title = this.LocalizationProvider.Localize("Info_Artikel_Title");
        }

        public ArtikelVorgabeViewModel ArtikelVorgabe { get; set; }

        public ObservableRangeCollection<string> ArtikelInfoViewsTitle { get; set; }

        public ObservableRangeCollection<BaseViewModel> ArtikelInfoViews { get; set; }

        public ServiceListRequestListViewModel<Image, BaseViewModels.ImageViewModel, IImageServiceRequest> ArtikelImageViews
        {
            get;
            set;
        }

        public ServiceListRequestListViewModel<ArtikelDetail, ArtikelDetailViewModel, IFindArtikelDetails>
            ArtikelDetails
        {
            get;
            set;
        }

        public ServiceListRequestListViewModel<Model.WarenLagerPlatz.WarenLagerPlatzArtikel, WarenLagerPlatzArtikelViewModel
                ,
                IFindAllWarenLagerPlatzByArtikel> LagerPlatzViewModels
        {
            get;
            set;
        }

        public ServiceListRequestListViewModel<Model.BoxPlatz.BoxPlatzArtikel, BoxPlatzArtikelViewModel,
            IFindBoxByArtikel> BoxPlatzViewModels
        {
            get;
            set;
        }

        public Artikel CurrentArtikel
        {
            get => this.currentArtikel;
            set
            {
                // Request parameters are updated when a different article is set and again in
                // OnAppearing, where loading happens.
                if (this.Set(ref this.currentArtikel, value))
                {
                    this.UpdateServiceRequestsWithArtikel();
                }
            }
        }
        public IGetVorgabeplatzByArtikelServiceRequest GetVorgabeplatzByArtikelServiceRequest { get; }

        private IInfoDomain InfoDomain { get; }

        public IGetWarenLagerBereichServiceRequest GetWarenLagerBereichServiceRequest { get; }

        /// <summary>
        /// Every handler attached here has a matching removal in OnDisappearing; adding one without
        /// the other would attach a further copy each time the page appears.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Failures of the four list requests go to HandleOptionalListException, while the two
            // single requests only get success handlers here.
            this.ArtikelDetails.ServiceListRequest.OnThrewException += this.HandleOptionalListException;
            this.ArtikelDetails.OnSelectedItemChanged += this.ArtikelDetails_OnSelectedItemChanged;
            this.LagerPlatzViewModels.ServiceListRequest.OnThrewException += this.HandleOptionalListException;
            this.LagerPlatzViewModels.OnSelectedItemChanged += this.LagerPlatzViewModelsOnOnSelectedItemChanged;
            this.BoxPlatzViewModels.ServiceListRequest.OnThrewException += this.HandleOptionalListException;
            this.BoxPlatzViewModels.OnSelectedItemChanged += this.BoxPlatzViewModelsOnOnSelectedItemChanged;
            this.ArtikelImageViews.ServiceListRequest.OnThrewException += this.HandleOptionalListException;
            this.GetWarenLagerBereichServiceRequest.OnSucceeded += this.GetWarenLagerBereichServiceRequestOnSucceeded;
            this.GetVorgabeplatzByArtikelServiceRequest.OnSucceeded +=
                this.GetVorgabeplatzByArtikelServiceRequestOnSucceeded;

            // The info domain's change and delete requests are shared by every item page, so the
            // page that appears again takes them back.
            this.UpdateServiceRequestsWithArtikel();

            // Without an article the requests now carry id 0, and nothing is refreshed.
            if (this.CurrentArtikel == null)
            {
                return;
            }

            // The handlers are attached above before these refreshes, so results raised by the
            // refreshes reach them.
            this.ArtikelDetails.Refresh();
            this.LagerPlatzViewModels.Refresh();
            this.BoxPlatzViewModels.Refresh();
            this.ArtikelImageViews.Refresh();
            this.GetWarenLagerBereichServiceRequest.Refresh();
            this.GetVorgabeplatzByArtikelServiceRequest.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this.ArtikelDetails.ServiceListRequest.OnThrewException -= this.HandleOptionalListException;
            this.ArtikelDetails.OnSelectedItemChanged -= this.ArtikelDetails_OnSelectedItemChanged;
            this.LagerPlatzViewModels.ServiceListRequest.OnThrewException -= this.HandleOptionalListException;
            this.LagerPlatzViewModels.OnSelectedItemChanged -= this.LagerPlatzViewModelsOnOnSelectedItemChanged;
            this.BoxPlatzViewModels.ServiceListRequest.OnThrewException -= this.HandleOptionalListException;
            this.BoxPlatzViewModels.OnSelectedItemChanged -= this.BoxPlatzViewModelsOnOnSelectedItemChanged;
            this.ArtikelImageViews.ServiceListRequest.OnThrewException -= this.HandleOptionalListException;
            this.GetWarenLagerBereichServiceRequest.OnSucceeded -= this.GetWarenLagerBereichServiceRequestOnSucceeded;
            this.GetVorgabeplatzByArtikelServiceRequest.OnSucceeded -=
                this.GetVorgabeplatzByArtikelServiceRequestOnSucceeded;
        }

        /// <summary>
        /// workflowObjectId is not looked at; the current article is returned for any type, and it
        /// is null while none is set.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            return this.CurrentArtikel;
        }

        private void UpdateServiceRequestsWithArtikel()
        {
            // For example, a null CurrentArtikel sets all six ArtikelId values below to 0 and
            // gives the image request a null Artikel.
            var artikelId = this.CurrentArtikel?.Key ?? 0;
            this.InfoDomain.ChangeVorgabeplatzServiceRequest.ArtikelId = artikelId;
            this.InfoDomain.DeleteVorgabeplatzServiceRequest.ArtikelId = artikelId;

            this.GetVorgabeplatzByArtikelServiceRequest.ArtikelId = artikelId;
            this.ArtikelDetails.ServiceListRequest.ArtikelId = artikelId;
            this.LagerPlatzViewModels.ServiceListRequest.ArtikelId = artikelId;
            this.BoxPlatzViewModels.ServiceListRequest.ArtikelId = artikelId;
            // The image request takes the whole article object rather than its key.
            this.ArtikelImageViews.ServiceListRequest.Artikel = this.CurrentArtikel;
        }

        private void GetVorgabeplatzByArtikelServiceRequestOnSucceeded()
        {
            // The result is kept as VorgabeFromGetRequest and is also applied through
            // SetVorgabeplatz.
            var artikelVorgabe = this.GetVorgabeplatzByArtikelServiceRequest.Result;
            this.ArtikelVorgabe.VorgabeFromGetRequest = artikelVorgabe;
            this.ArtikelVorgabe.SetVorgabeplatz(artikelVorgabe);
        }

        /// <summary>
        /// Builds a new view model for each storage area in the result and replaces
        /// LagerPlatzBereiche as a whole; an empty result gives an empty collection.
        /// </summary>
        private void GetWarenLagerBereichServiceRequestOnSucceeded()
        {
            var warenLagerBereichViewModels = new ObservableCollection<WarenLagerBereichViewModel>();

            foreach (var warenLagerBereich in this.GetWarenLagerBereichServiceRequest.ResultList)
            {
                var warenLagerBereichViewModel = this.CreateViewModel<WarenLagerBereichViewModel>();
                warenLagerBereichViewModel.WarenLagerBereich = warenLagerBereich;
                warenLagerBereichViewModels.Add(warenLagerBereichViewModel);
            }

            this.ArtikelVorgabe.LagerPlatzBereiche = warenLagerBereichViewModels;
        }

        /// <summary>
        /// Passes the chosen box to the info domain and then clears the selection; a null item is
        /// ignored, which also covers the clearing here if it raises this event again.
        /// </summary>
        private void BoxPlatzViewModelsOnOnSelectedItemChanged(BoxPlatzArtikelViewModel obj)
        {
            if (obj == null)
            {
                return;
            }

            this.InfoDomain.OnBoxSelected(obj.BoxPlatzArtikel);
            this.BoxPlatzViewModels.SelectedItem = null;
        }

        /// <summary>
        /// Same pattern as the box handler: a storage place goes to OnLagerplatzSelected, and the
        /// selection is cleared.
        /// </summary>
        private void LagerPlatzViewModelsOnOnSelectedItemChanged(WarenLagerPlatzArtikelViewModel obj)
        {
            if (obj == null)
            {
                return;
            }

            this.InfoDomain.OnLagerplatzSelected(obj.WarenLagerPlatzArtikel);
            this.LagerPlatzViewModels.SelectedItem = null;
        }

        /// <summary>
        /// Same pattern for a detail row, which goes to OnArtikelDetailSelected before the
        /// selection is cleared.
        /// </summary>
        private void ArtikelDetails_OnSelectedItemChanged(ArtikelDetailViewModel obj)
        {
            if (obj == null)
            {
                return;
            }

            this.InfoDomain.OnArtikelDetailSelected(obj.Detail);
            this.ArtikelDetails.SelectedItem = null;
        }
    }
}
