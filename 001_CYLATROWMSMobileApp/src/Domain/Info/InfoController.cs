/*
 * Drives the info screens: each Start variant runs the base start and opens one page (search,
 * item, storage place, box, image or item image), and the InfoDomain made in CreateDomainModel is
 * given to the view models. Selection callbacks of the domain lead to further navigation, and
 * choosing an item detail opens a change popup only for names in ChangeableStrings. The domain's
 * three service requests report progress, success and errors back here, where they become success
 * or error broadcasts and a progress dialog. RegisterEvents and UnRegisterEvents attach and detach
 * the same handler set and both need CurrentInfoDomain to be set.
 */
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;

namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    public class InfoController : ProcessController
    {
        #region Constructors

        public InfoController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory,
            INavigationService navigationService, IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain, IAlertService alertService, IProgressService progressService, IPopupService popupNavigationService) : base(domainModelFactory,
            viewModelFactory, navigationService, exceptionHandler, localizationProvider, textBroadcastService,
            authorizationDomain, alertService, progressService, popupNavigationService)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public

        /// <summary>
        /// Null until NavigateToArtikel runs; PopupChangeArtikelDetail can set it to null when the
        /// page shown is not an item page, and then the success refresh does nothing.
        /// </summary>
        private ArtikelViewModel artikelViewModel;
        /// <summary>
        /// Returns the same array that PopupChangeArtikelDetail checks detail names against.
        /// </summary>
        public static string[] Changeable { get { return ChangeableStrings; } }

        public InfoDomain CurrentInfoDomain { get; private set; }
        
        /// <summary>
        /// Opens the search page with the current domain; the other Start variants skip the search
        /// and open a target page directly.
        /// </summary>
        public override void Start()
        {
            base.Start();

            NavigateTo("Info.Search", ViewModelFactory.CreateViewModel<SearchViewModel>(CurrentInfoDomain), true);
        }

        public void StartWithArtikel(Artikel artikel)
        {
            base.Start();

            NavigateToArtikel(artikel);
        }

        public void StartWithLagerPlatz(WarenLagerPlatz lagerPlatz)
        {
            base.Start();

            NavigateToLagerplatz(lagerPlatz);
        }

        public void StartWithBoxPlatz(BoxPlatz boxPlatz)
        {
            base.Start();

            NavigateToBox(boxPlatz);
        }

        public void StartWithArtikelImage(Artikel artikel)
        {
            base.Start();
            // Only the key is carried over, so the image page gets a fresh Artikel without the
            // other fields of the one passed in; its view model is also created without the
            // domain.
            Artikel newArtikel = new Artikel()
            {
                Key = artikel.Key,
            };

            var vm = ViewModelFactory.CreateViewModel<ArtikelImageViewModel>();
            vm.Artikel = newArtikel;

            NavigateTo("Info.ArtikelImage", vm, false);
        }

        public void StartWithImage(Image image)
        {
            base.Start();

            NavigateToImage(image);
        }
        #endregion Public

        #region Protected

        protected override void CreateDomainModel()
        {
            CurrentInfoDomain = DomainModelFactory.CreateDomainModel<InfoDomain>();
        }

        /// <summary>
        /// RegisterEvents and UnRegisterEvents dereference CurrentInfoDomain, so they have to run
        /// while it is set, not after this.
        /// </summary>
        protected override void DestroyDomainModel()
        {
            CurrentInfoDomain = null;
        }

        protected override void RegisterEvents()
        {
            CurrentInfoDomain.OnArtikelSelected += NavigateToArtikel;
            CurrentInfoDomain.OnBoxSelected += NavigateToBox;
            CurrentInfoDomain.OnLagerplatzSelected += NavigateToLagerplatz;
            CurrentInfoDomain.OnArtikelDetailSelected += PopupChangeArtikelDetail;

            // Change and delete of the default place share this success handler, so both show the
            // same changed text.
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            // Errors of the two default place requests go straight to the general handler; item
            // detail errors get their own handler below.
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnIsRefreshingChanged += ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnSucceeded += ChangeArtikelDetailServiceRequest_OnSucceeded;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnThrewException += ChangeArtikelDetailServiceRequest_OnThrewException;
        }

        /// <summary>
        /// Removes exactly what RegisterEvents added; a handler left attached would keep this
        /// controller referenced by the domain's requests and still run on their later events.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            CurrentInfoDomain.OnArtikelSelected -= NavigateToArtikel;
            CurrentInfoDomain.OnBoxSelected -= NavigateToBox;
            CurrentInfoDomain.OnLagerplatzSelected -= NavigateToLagerplatz;
            CurrentInfoDomain.OnArtikelDetailSelected -= PopupChangeArtikelDetail;

            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnIsRefreshingChanged -= ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnSucceeded -= ChangeArtikelDetailServiceRequest_OnSucceeded;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnThrewException -= ChangeArtikelDetailServiceRequest_OnThrewException;
        }
        #endregion Protected

        #region Private

        private void ChangeArtikelDetailServiceRequest_OnThrewException(System.Exception obj)
        {
            // Only an exact DataProviderException, not a subclass, whose message contains
            // MethodNotAllowed becomes a localized error text; everything else goes to the general
            // exception handler.
            if(obj.GetType() == typeof(DataProviderException) && obj.Message.Contains("MethodNotAllowed"))
            {
                var message = LocalizationProvider.Localize("MethodNotAllowed_Error", "1.4.25.0");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else
            {
                ExceptionHandler.HandleException(obj);
            }
        }

        /// <summary>
        /// Shared by the change and delete requests of the default place.
        /// </summary>
        private void ChangeVorgabeplatzServiceRequestOnOnSucceeded()
        {
            var message = LocalizationProvider.Localize("Info_Vorgabe_Changed_text");

            TextBroadcastService.Broadcast(TextBroadcastType.Success, message);
        }

        private void ChangeArtikelDetailServiceRequest_OnSucceeded()
        {
            var message = LocalizationProvider.Localize("Info_ArtikelDetail_Changed_text");

            TextBroadcastService.Broadcast(TextBroadcastType.Success, message);
            // Reloads the details of the item page the detail was chosen on so the changed value
            // is shown; nothing happens if no item page was opened.
            artikelViewModel?.ArtikelDetails.Refresh();
        }

        private void NavigateToArtikel(Artikel artikel)
        {
            // Kept in a field because the detail-change handlers use the item key and reload the
            // details of the item page; PopupChangeArtikelDetail sets it to the page shown.
            artikelViewModel = ViewModelFactory.CreateViewModel<ArtikelViewModel>(CurrentInfoDomain);
            artikelViewModel.CurrentArtikel = artikel;
            NavigateTo("Info.Artikel", artikelViewModel, false);
        }

        private void NavigateToBox(BoxPlatz boxPlatz)
        {
            BoxPlatzViewModel boxPlatzViewModel = ViewModelFactory.CreateViewModel<BoxPlatzViewModel>(CurrentInfoDomain);
            boxPlatzViewModel.CurrentBox = boxPlatz;
            NavigateTo("Info.BoxPlatz", boxPlatzViewModel, false);
        }

        private void NavigateToLagerplatz(WarenLagerPlatz lagerPlatz)
        {
            LagerPlatzViewModel lagerPlatzViewModel =
                ViewModelFactory.CreateViewModel<LagerPlatzViewModel>(CurrentInfoDomain);
            lagerPlatzViewModel.CurrentLagerPlatz = lagerPlatz;
            NavigateTo("Info.LagerPlatz", lagerPlatzViewModel, false);
        }

        private void NavigateToImage(Image image)
        {
            ImageViewModel imageViewModel = ViewModelFactory.CreateViewModel<ImageViewModel>(CurrentInfoDomain);
            imageViewModel.Image = image;
            NavigateTo("Info.Image", imageViewModel, false);
        }

        private void PopupChangeArtikelDetail(ArtikelDetail artikelDetail)
        {
            // The match is exact and case-sensitive: cBarcode passes, while cbarcode or any name
            // not in the list leads to the not-changeable error below.
            if(ChangeableStrings.Contains(artikelDetail.Name))
            {
                CurrentInfoDomain.ChangeArtikelDetailServiceRequest.ArtikelDetail = artikelDetail;
                // The detail was chosen on the item page shown, which need not be the one opened
                // last.
                artikelViewModel = NavigationService.GetCurrentViewModel() as ArtikelViewModel;
                // ArtikelId becomes 0 when the page shown is not an item page or holds no item.
                CurrentInfoDomain.ChangeArtikelDetailServiceRequest.ArtikelId = artikelViewModel?.CurrentArtikel?.Key ?? 0;

                // Created with CurrentInfoDomain, the holder of the request whose ArtikelDetail
                // and ArtikelId were just filled.
                var vm = ViewModelFactory.CreateViewModel<ChangeArtikelDetailViewModel>(CurrentInfoDomain);
                PopupNavigationService.DisplayPopup("Info.ChangeArtikelDetail", vm);
                return;
            }
            TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Info_ArtikelDetail_notChangeable"));
        }

        /// <summary>
        /// While the change request runs, the popup is closed and the progress dialog shown; when
        /// it stops, the dialog with the same id is dismissed.
        /// </summary>
        private void ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            if (obj)
            {
                PopupNavigationService.ClosePopup();
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }
        #endregion Private

        #endregion Methods

        /// <summary>
        /// One id for Show and Dismiss, so Dismiss finds the dialog that Show opened.
        /// </summary>
        private const string ProgressDialogId = "InfoProgress";
       
        /// <summary>
        /// Item detail names that may be changed from the info page; every other name gets the
        /// not-changeable error.
        /// </summary>
        private static readonly string[] ChangeableStrings = new string[] 
        { 
            "cBarcode",
            "cBeschreibung",
            "cHAN",
            "cGefahrnr",
            "cISBN",
            "cUNNummer",
            "cUPC",
            "fArtGewicht",
            "fGewicht",
        };
    }
}
