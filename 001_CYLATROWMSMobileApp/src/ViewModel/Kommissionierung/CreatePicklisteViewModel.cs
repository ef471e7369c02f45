/*
 * Drives creating a pick list from a chosen template. When the page appears it subscribes to the
 * create request and the template list, then reloads the templates. Picking a template sends its
 * key to the create request and clears the selection. While the request runs a progress dialog is
 * shown. On success the result goes to the pick domain; on failure the exception is handled and
 * the page navigates back. All subscriptions are removed on disappearing, so the handlers only
 * react while the page is visible.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public abstract class CreatePicklisteViewModel : PageViewModel
    {
        /// <summary>
        /// Show and Dismiss use the same id, so Dismiss closes exactly the dialog that Show opened
        /// for this request.
        /// </summary>
        private const string ProgressDialogId = nameof(CreatePicklisteViewModel);
        private readonly ICreatePicklisteServiceRequest createPicklisteServiceRequest;

        protected CreatePicklisteViewModel(IPageViewModelParams parameters, IPickDomain pickDomain, IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest, ICreatePicklisteServiceRequest createPicklisteServiceRequest) : base(parameters)
        {
            PickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));
            this.createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));
            // The template list is built as a sub view model backed by the templates request; it
            // holds no items until Refresh runs in OnAppearing.
            VorlagenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<PicklistenVorlage, PicklistenVorlageViewModel, IGetPicklistenVorlagenServiceRequest>>(getPicklistenVorlagenServiceRequest);
        }
        
        public IPickDomain PickDomain { get; }
        
        public ServiceListRequestListViewModel<PicklistenVorlage, PicklistenVorlageViewModel> VorlagenViewModel { get; }

        /// <summary>
        /// A plain auto-property settable only by derived classes, so assigning it raises no
        /// property-changed notification.
        /// </summary>
        public string Instruction { get; protected set; }
        
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // These handlers are attached on every appearance and detached in OnDisappearing;
            // keeping the two lists paired stops them from being added twice when the page
            // reappears.
            createPicklisteServiceRequest.OnIsRefreshingChanged += CreatePickliste_OnIsRefreshingChanged;
            createPicklisteServiceRequest.OnThrewException += CreatePickliste_OnThrewException;
            createPicklisteServiceRequest.OnSucceeded += CreatePickliste_OnSucceeded;
            VorlagenViewModel.PropertyChanged += Vorlagen_PropertyChanged;
            
            // Templates are reloaded on each appearance, not only on the first push.
            VorlagenViewModel.Refresh();
        }
        
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            createPicklisteServiceRequest.OnIsRefreshingChanged -= CreatePickliste_OnIsRefreshingChanged;
            createPicklisteServiceRequest.OnThrewException -= CreatePickliste_OnThrewException;
            createPicklisteServiceRequest.OnSucceeded -= CreatePickliste_OnSucceeded;
            VorlagenViewModel.PropertyChanged -= Vorlagen_PropertyChanged;
        }

        /// <summary>
        /// The template id must be set before Refresh starts the request; progress, result and
        /// errors then arrive through the handlers attached in OnAppearing.
        /// </summary>
        protected virtual void CreatePickliste(int picklistenVorlageId)
        {
            createPicklisteServiceRequest.PicklistenVorlageId = picklistenVorlageId;
            createPicklisteServiceRequest.Refresh();
        }
        
        private void CreatePickliste_OnSucceeded()
        {
            // Hands the created pick data to the injected pick domain; this handler does not
            // navigate.
            PickDomain.PickDaten = createPicklisteServiceRequest.Result;
        }

        private void CreatePickliste_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
            // After the error is reported the page is left, so the user is not left on a page
            // whose request failed.
            NavigationService.GoBack();
        }

        private void Vorlagen_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the selection lead to a pick list being created; every other
            // property change is ignored.
            if (!e.PropertyName.Equals(nameof(VorlagenViewModel.SelectedItem)))
                return;
            
            // Needed because clearing SelectedItem below raises PropertyChanged again and
            // re-enters this handler with a null selection.
            if (VorlagenViewModel.SelectedItem == null)
                return;
            
            CreatePickliste(VorlagenViewModel.SelectedItem.DefinedModel.Key);
            // Clearing the selection means choosing the same template again changes the value from
            // null and fires this handler once more.
            VorlagenViewModel.SelectedItem = null;
        }

        private void CreatePickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }
    }
}
