/*
 * Runs the page for the current picking cart's boxes, where the user marks two boxes, sees the
 * articles in each and can swap them. When the page is pushed, the box request receives the cart's
 * key as PlatzId and is refreshed; the box list view model is built on that same request. When the
 * list raises a notification for AreTwoBoxesMarked, the keys of the two marked boxes go to the two
 * article requests and the list titles are set. Swapping goes through a confirmation alert and
 * then RollendeKommissionierung.SwapBoxes. Event handlers are attached in OnAppearing and removed
 * in OnDisappearing, so the two must stay paired.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxenViewModel : PageViewModel
    {
        private readonly IApplicationController applicationController;

        /// <summary>
        /// Every argument except parameters throws ArgumentNullException when null. The same
        /// request instances are passed to the sub view models and kept in properties, so a PlatzId
        /// set later through a property lands on the request that list uses.
        /// </summary>
        public BoxenViewModel(
            IPageViewModelParams parameters, 
            IRollendeKommissionierung rollendeKommissionierung, 
            IGetBoxenInfoForLagerPlatzServiceRequest getBoxenInfoForLagerPlatzServiceRequest,
            IGetAllArtikelInFirstBoxServiceRequest artikelInFirstBoxServiceRequest,
            IGetAllArtikelInSecondBoxServiceRequest artikelInSecondBoxServiceRequest,
            IApplicationController applicationController) 
            : base(parameters)
        {
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
            GetBoxenInfoForLagerPlatzServiceRequest = getBoxenInfoForLagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(getBoxenInfoForLagerPlatzServiceRequest));
            ArtikelInFirstBoxServiceRequest = artikelInFirstBoxServiceRequest ?? throw new ArgumentNullException(nameof(artikelInFirstBoxServiceRequest));
            ArtikelInSecondBoxServiceRequest = artikelInSecondBoxServiceRequest ?? throw new ArgumentNullException(nameof(artikelInSecondBoxServiceRequest));
            
            BoxPlatzAllInfoListViewModel = CreateSubViewModel<BoxPlatzAllInfoListViewModel>(getBoxenInfoForLagerPlatzServiceRequest);
            FirstBoxArtikelListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(artikelInFirstBoxServiceRequest);
            SecondBoxArtikelListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(artikelInSecondBoxServiceRequest);
            // Both article lists hide rows whose MengeAktuell is not above zero.
            FirstBoxArtikelListViewModel.ItemFilter = ArtikelFilter;
            SecondBoxArtikelListViewModel.ItemFilter = ArtikelFilter;

            Title = LocalizationProvider.Localize("Kommissionierung_Boxen_Title");
            Instruction = LocalizationProvider.Localize("Kommissionierung_Boxen_Instruction");
            SwapBoxesButtonTitle = LocalizationProvider.Localize("Kommissionierung_Boxen_SwapBoxes_Button_Title");
            CancelButtonTitle = LocalizationProvider.Localize("Kommissionierung_Boxen_Cancel_Button_Title");

            // The swap command has no can-execute check, so SwapBoxes counts the marked boxes
            // itself.
            SwapBoxesCommand = CreateCommand(ConfirmSwapBoxes);
            CancelCommand = CreateCommand(Cancel);
        }

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public IGetBoxenInfoForLagerPlatzServiceRequest GetBoxenInfoForLagerPlatzServiceRequest { get; }

        public IGetAllArtikelInBoxServiceRequest ArtikelInFirstBoxServiceRequest { get; }

        public IGetAllArtikelInBoxServiceRequest ArtikelInSecondBoxServiceRequest { get; }

        public BoxPlatzAllInfoListViewModel BoxPlatzAllInfoListViewModel { get; set; }

        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel> FirstBoxArtikelListViewModel { get; set; }

        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel> SecondBoxArtikelListViewModel { get; set; }

        public string Instruction { get; set; }

        public RelayCommand SwapBoxesCommand { get; }

        public string SwapBoxesButtonTitle { get; }

        public RelayCommand CancelCommand { get; }

        public string CancelButtonTitle { get; }

        public override void Reset()
        {
            // Clears the marks on the current rows first, then reloads the box list.
            base.Reset();

            BoxPlatzAllInfoListViewModel.UnmarkAllBoxes();
            BoxPlatzAllInfoListViewModel.Refresh();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached on every appearance; each one must be removed in
            // OnDisappearing, or it would run more than once after returning to the page.
            BoxPlatzAllInfoListViewModel.PropertyChanged += BoxListPropertyChanged;
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged += OnSelectedBoxChanged;
            // Errors from the box request go straight to ExceptionHandler, while errors from the
            // article requests pass through the NotFoundException check in
            // OnArtikelListThrewException.
            GetBoxenInfoForLagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            ArtikelInFirstBoxServiceRequest.OnThrewException += OnArtikelListThrewException;
            ArtikelInSecondBoxServiceRequest.OnThrewException += OnArtikelListThrewException;
            FirstBoxArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;
            SecondBoxArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;
            
            // Box data is loaded only when isPushed is true, so coming back to the page keeps the
            // current list and its marks.
            if (isPushed)
            {
                // The cart's Key serves as the PlatzId for the box query, which assumes
                // Kommissionierwagen is set before the page is pushed.
                GetBoxenInfoForLagerPlatzServiceRequest.PlatzId = RollendeKommissionierung.Kommissionierwagen.Key;
                GetBoxenInfoForLagerPlatzServiceRequest.Refresh();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            
            // Removes exactly the handlers added in OnAppearing.
            BoxPlatzAllInfoListViewModel.PropertyChanged -= BoxListPropertyChanged;
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged -= OnSelectedBoxChanged;
            GetBoxenInfoForLagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            ArtikelInFirstBoxServiceRequest.OnThrewException -= OnArtikelListThrewException;
            ArtikelInSecondBoxServiceRequest.OnThrewException -= OnArtikelListThrewException;
            FirstBoxArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
            SecondBoxArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
        }

        private void BoxListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to the flag changing either way; RefreshArtikelLists decides from the actual
            // count.
            if (e.PropertyName.Equals(nameof(BoxPlatzAllInfoListViewModel.AreTwoBoxesMarked)))
            {
                RefreshArtikelLists();
            }
        }

        /// <summary>
        /// Only sets PlatzId and titles on the article requests; it triggers no reload here.
        /// </summary>
        private void RefreshArtikelLists()
        {
            var selectedBoxen = BoxPlatzAllInfoListViewModel.GetMarkedBoxes();

            // When the flag turns false, this returns early, so the article requests keep the
            // previous PlatzIds and titles.
            if (selectedBoxen.Count != 2)
            {
                return;
            }

            // First and second follow list order. Example: marking the row at position 5 and then
            // the row at position 2 makes the row at position 2 the first box.
            var firstBox = selectedBoxen[0];
            var secondBox = selectedBoxen[1];
            
            ArtikelInFirstBoxServiceRequest.PlatzId = firstBox.Key;
            ArtikelInSecondBoxServiceRequest.PlatzId = secondBox.Key;

            FirstBoxArtikelListViewModel.Title = LocalizationProvider.Localize("Kommissionierung_Boxen_Artikel_List_Title", firstBox.BoxPlatzId);
            SecondBoxArtikelListViewModel.Title = LocalizationProvider.Localize("Kommissionierung_Boxen_Artikel_List_Title", secondBox.BoxPlatzId);
        }

        private void OnSelectedBoxChanged(BoxPlatzAllInfoViewModel viewModel)
        {
            // A null selection, such as one that was cleared, opens nothing.
            if (viewModel is null)
            {
                return;
            }

            applicationController.ShowBoxPlatzInformationen(viewModel.BoxPlatz);
        }

        private void OnSelectedArtikelChanged(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            // A null selection opens nothing.
            if (artikelInBoxPreviewModel is null)
            {
                return;
            }
            
            applicationController.ShowArtikelInformationen(artikelInBoxPreviewModel.DefinedModel);
        }
        
        private void Cancel()
        {
            // Clear selected boxes
            BoxPlatzAllInfoListViewModel.UnmarkAllBoxes();
        }

        /// <summary>
        /// The alert receives SwapBoxes as the accept callback; dismissing it with the cancel
        /// button leaves the marks unchanged.
        /// </summary>
        private void ConfirmSwapBoxes()
        {
            var title = LocalizationProvider.Localize("Kommissionierung_Boxen_SwapBoxes_Confirmation_Title");
            var message = LocalizationProvider.Localize("Kommissionierung_Boxen_SwapBoxes_Confirmation_Message");
            var acceptTitle = LocalizationProvider.Localize("Kommissionierung_Boxen_SwapBoxes_Confirmation_Accept_Button");
            var cancelTitle = LocalizationProvider.Localize("Kommissionierung_Boxen_SwapBoxes_Confirmation_Cancel_Button");

            AlertService.DisplayAlert(title,
                                      message,
                                      acceptTitle,
                                      SwapBoxes,
                                      cancelTitle);
        }

        private void SwapBoxes()
        {
            // Counts again at acceptance, because the marks can change while the alert is open;
            // any count other than two swaps nothing.
            var selectedBoxen = BoxPlatzAllInfoListViewModel.GetMarkedBoxes();

            if (selectedBoxen.Count != 2)
            {
                return;
            }

            RollendeKommissionierung.SwapBoxes(selectedBoxen[0], selectedBoxen[1]);
        }

        private void OnArtikelListThrewException(Exception e)
        {   
            // Compares the exact type, so a subclass of NotFoundException still reaches
            // ExceptionHandler.
            if (e.GetType() == typeof(Data.Exceptions.NotFoundException))
            {
                // Do not show an error, because the boxes may be empty
                return;
            }
            
            ExceptionHandler.HandleException(e);
        }

        private bool ArtikelFilter(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            // Example: a row with MengeAktuell 0 is hidden, and a row with 3 is shown.
            return artikelInBoxPreviewModel.DefinedModel.MengeAktuell > 0;
        }
    }
}
