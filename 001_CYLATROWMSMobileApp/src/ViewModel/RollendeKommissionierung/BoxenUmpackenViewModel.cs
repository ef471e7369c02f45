/*
 * Shows the articles in the source box and the target box of a box-repacking step as two lists,
 * and hands the step back to the domain object when the user confirms. The two list
 * sub-view-models are fed by their own box service requests, whose PlatzId and list titles
 * RefreshArtikelLists takes from RollendeKommissionierung.PickDaten.BoxenUmpacken. OnAppearing
 * subscribes the error, selection and PickDaten-change handlers, and OnDisappearing removes the
 * same set, so they are active only while the page is shown. Selecting an article opens its
 * information page, and DoneCommand calls RollendeKommissionierung.BoxenUmpacken.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxenUmpackenViewModel : PageViewModel
    {
        private readonly IApplicationController applicationController;

        public BoxenUmpackenViewModel(
            IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetAllArtikelInFirstBoxServiceRequest artikelInFirstBoxServiceRequest,
            IGetAllArtikelInSecondBoxServiceRequest artikelInSecondBoxServiceRequest,
            IApplicationController applicationController)
            : base(parameters)
        {
            // Each dependency is checked for null here so that the handlers and refresh steps
            // below can use them without further checks.
            this.applicationController = applicationController ??
                                         throw new ArgumentNullException(nameof(applicationController));
            RollendeKommissionierung = rollendeKommissionierung ??
                                       throw new ArgumentNullException(nameof(rollendeKommissionierung));
            ArtikelInFirstBoxServiceRequest = artikelInFirstBoxServiceRequest ??
                                              throw new ArgumentNullException(nameof(artikelInFirstBoxServiceRequest));
            ArtikelInSecondBoxServiceRequest = artikelInSecondBoxServiceRequest ??
                                               throw new ArgumentNullException(nameof(artikelInSecondBoxServiceRequest));

            // Each list is built on its own request, so the two boxes are loaded and filtered
            // separately even though they share the element and preview types.
            FirstBoxArtikelListViewModel =
                CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(
                    artikelInFirstBoxServiceRequest);
            SecondBoxArtikelListViewModel =
                CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(
                    artikelInSecondBoxServiceRequest);

            // Both lists use the same filter, which hides articles whose MengeAktuell is not above
            // zero: an article with 0 is hidden, one with 3 is shown.
            FirstBoxArtikelListViewModel.ItemFilter = ArtikelFilter;
            SecondBoxArtikelListViewModel.ItemFilter = ArtikelFilter;

            Title = LocalizationProvider.Localize("Kommissionierung_BoxenUmpacken_Title");
            DoneButtonTitle = LocalizationProvider.Localize("Kommissionierung_BoxenUmpacken_Done_Button_Title");

            DoneCommand = CreateCommand(Done, nameof(DoneCommand));
        }

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// Typed as the shared box request interface, so RefreshArtikelLists can set PlatzId on
        /// both requests in the same way.
        /// </summary>
        public IGetAllArtikelInBoxServiceRequest ArtikelInFirstBoxServiceRequest { get; }

        public IGetAllArtikelInBoxServiceRequest ArtikelInSecondBoxServiceRequest { get; }

        /// <summary>
        /// List View of all Articles in the Source Box.
        /// Bind Title of the actual Box
        /// </summary>
        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            FirstBoxArtikelListViewModel
            { get; set; }

        /// <summary>
        /// List View of all Articles in the target Box.
        /// Bind Title of the actual Box
        /// </summary>
        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            SecondBoxArtikelListViewModel
            { get; set; }

        /// <summary>
        /// User Instruction which are bound to the UI
        /// </summary>
        public string Instruction { get; set; }

        /// <summary>
        /// Runs Done, which gives the repacking step back to RollendeKommissionierung.
        /// </summary>
        public RelayCommand DoneCommand { get; }

        /// <summary>
        /// Done-Button Title to bind.
        /// </summary>
        public string DoneButtonTitle { get; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // These subscriptions pair one-to-one with the removals in OnDisappearing; if one is
            // added without its removal, handlers pile up each time the page appears again.
            ArtikelInFirstBoxServiceRequest.OnThrewException += OnArtikelListThrewException;
            ArtikelInSecondBoxServiceRequest.OnThrewException += OnArtikelListThrewException;
            FirstBoxArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;
            SecondBoxArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;
            RollendeKommissionierung.PropertyChanged += OnRoKoPropertyChanged;

            // Box keys and titles are set only when the page is pushed; when isPushed is false
            // they stay as they were, and later PickDaten changes are still caught by
            // OnRoKoPropertyChanged.
            if (isPushed)
            {
                RefreshArtikelLists();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ArtikelInFirstBoxServiceRequest.OnThrewException -= OnArtikelListThrewException;
            ArtikelInSecondBoxServiceRequest.OnThrewException -= OnArtikelListThrewException;
            FirstBoxArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
            SecondBoxArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
            RollendeKommissionierung.PropertyChanged -= OnRoKoPropertyChanged;
        }

        /// <summary>
        /// Reacts only to a change of PickDaten; other property changes on the domain object leave
        /// the lists alone.
        /// </summary>
        private void OnRoKoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(RollendeKommissionierung.PickDaten)))
            {
                RefreshArtikelLists();
            }
        }

        /// <summary>
        /// Update the List View which is displaying all Articles that are in which box currently 
        /// </summary>
        private void RefreshArtikelLists()
        {
            // If there is no repacking step yet, the method returns and the requests keep their
            // previous PlatzId and the lists their previous titles.
            if (RollendeKommissionierung?.PickDaten?.BoxenUmpacken == null)
            {
                return;
            }

            var pickaction = RollendeKommissionierung.PickDaten.BoxenUmpacken;
            // The requests are addressed by the box Key, while the titles show the BoxPlatzId, so
            // the two values must not be swapped.
            ArtikelInFirstBoxServiceRequest.PlatzId = pickaction.QuellBox.Key;
            ArtikelInSecondBoxServiceRequest.PlatzId = pickaction.ZielBox.Key;
            FirstBoxArtikelListViewModel.Title = LocalizationProvider.Localize(
                "Kommissionierung_BoxenUmpacken_Source_Box_Title",
                pickaction.QuellBox.BoxPlatzId);
            SecondBoxArtikelListViewModel.Title = LocalizationProvider.Localize(
                "Kommissionierung_BoxenUmpacken_Target_Box_Title",
                pickaction.ZielBox.BoxPlatzId);
        }

        /// <summary>
        /// Shared by both lists; a null selection is ignored, so no information page is opened for
        /// it.
        /// </summary>
        private void OnSelectedArtikelChanged(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            if (artikelInBoxPreviewModel == null)
            {
                return;
            }
            applicationController.ShowArtikelInformationen(artikelInBoxPreviewModel.DefinedModel);
        }

        private void Done()
        {
            RollendeKommissionierung.BoxenUmpacken();
        }

        //ExceptionHandling
        private void OnArtikelListThrewException(Exception e)
        {
            // The exact type is compared, so a NotFoundException is dropped without reaching
            // ExceptionHandler, while any subclass of it and all other exceptions are passed on.
            if (e.GetType() == typeof(NotFoundException))
            {
                return;
            }

            ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// Reads MengeAktuell through DefinedModel, so every preview handed to this filter must
        /// carry a model.
        /// </summary>
        private bool ArtikelFilter(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            return artikelInBoxPreviewModel.DefinedModel.MengeAktuell > 0;
        }
    }
}
