using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    /// <summary>
    /// View model definition for artikel vorgabe view
    /// </summary>
    public class ArtikelVorgabeViewModel : PageViewModel
    {
        /// <summary>
        /// Value for current stored lagerplatz definition
        /// </summary>
        private string lagerPlatz;

        /// <summary>
        /// Value for current stored lagerplatz bereich definition
        /// </summary>
        private WarenLagerBereichViewModel lagerPlatzBereich;

        /// <summary>
        /// Creates an instance of <see cref="ArtikelVorgabeViewModel"/>
        /// </summary>
        public ArtikelVorgabeViewModel(IPageViewModelParams parameters) : base(parameters)
        {
            LagerPlatzBereichTitle = LocalizationProvider.Localize("Info_Vorgabe_LagerplatzBereich_Title");
            LagerPlatzTitle = LocalizationProvider.Localize("Info_Vorgabe_Vorgabeplatz_Title");
            SubmitLagerPlatzButtonText = LocalizationProvider.Localize("Info_Vorgabe_SearchVorgabeplatzButton_Title");
            SubmitRemoveVorgabeButtonText = LocalizationProvider.Localize("Info_Vorgabe_RemoveVorgabeplatzButton_Title");
            // The lagerplatz command uses IsLagerPlatzCommandButtonEnabled to decide whether it
            // can run, and the LagerPlatz setter re-evaluates it whenever the value changes.
            SubmitLagerPlatzCommand = CreateCommand(SubmitLagerPlatz, IsLagerPlatzCommandButtonEnabled, nameof(SubmitLagerPlatzCommand));
            SubmitRemoveVorgabeCommand = CreateCommand(SubmitRemoveLagerPlatz, IsRemoveVorgabeCommandButtonEnabled, nameof(SubmitRemoveVorgabeCommand));
        }

        /// <summary>
        /// Gets or sets the value for current stored lagerplatz definition
        /// </summary>
        public string LagerPlatz
        {
            get => lagerPlatz;
            set
            {
                // Both commands are re-evaluated only when Set reports a real change, so assigning
                // the same value again leaves the button states as they are.
                if (Set(ref lagerPlatz, value))
                {
                    SubmitLagerPlatzCommand.OnCanExecuteChanged();
                    SubmitRemoveVorgabeCommand.OnCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the artikel vorgabe for this page
        /// </summary>
        public Model.Vorgabe.Vorgabe VorgabeFromGetRequest { get; set; }

        /// <summary>
        /// Gets or sets the value for the current stored lagerplatz bereich definition
        /// </summary>
        public WarenLagerBereichViewModel LagerPlatzBereich
        {
            get => lagerPlatzBereich;
            set
            {
                if (Set(ref lagerPlatzBereich, value))
                {
                    SubmitRemoveVorgabeCommand.OnCanExecuteChanged();
                    // Choosing a bereich submits it straight away, with no button press. This is
                    // skipped for null, for key 0, and for the bereich already held by
                    // VorgabeFromGetRequest, so SetVorgabeplatz after a successful request does
                    // not send the same vorgabe a second time.
                    if (value?.WarenLagerBereich != null && value.WarenLagerBereich.Key != 0
                        && VorgabeFromGetRequest?.LagerBereich?.Key != value.WarenLagerBereich.Key)
                    {
                        ChangeVorgabeplatzServiceRequest.SetVorgabe(value.WarenLagerBereich);
                        ChangeVorgabeplatzServiceRequest.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the change vorgabeplatz service request
        /// </summary>
        public IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest { get; set; }

        /// <summary>
        /// Gets or sets the value for the delete vorgabeplatz service request
        /// </summary>
        public IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest { get; set; }

        /// <summary>
        /// Gets or sets all assignable lagerplatz bereiche
        /// </summary>
        public ObservableCollection<WarenLagerBereichViewModel> LagerPlatzBereiche { get; set; }

        /// <summary>
        /// Gets the title of lagerplatz bereich
        /// </summary>
        public string LagerPlatzBereichTitle { get; }

        /// <summary>
        /// Gets the title of vorgabeplatz
        /// </summary>
        public string LagerPlatzTitle { get; }

        /// <summary>
        /// Gets the text of lagerplatz command button
        /// </summary>
        public string SubmitLagerPlatzButtonText { get; }

        /// <summary>
        /// Gets the text of submit delete vorgabe command button
        /// </summary>
        public string SubmitRemoveVorgabeButtonText { get; }

        /// <summary>
        /// Gets the value for the submit lagerplatz command
        /// </summary>
        public RelayCommand SubmitLagerPlatzCommand { get; }

        /// <summary>
        /// Gets the value for the submit remove vorgabe command
        /// </summary>
        public RelayCommand SubmitRemoveVorgabeCommand { get; }

        /// <summary>
        /// Set the current showed vorgabe from service request
        /// </summary>
        /// <param name="vorgabe"></param>
        public void SetVorgabeplatz(Vorgabe vorgabe)
        {
            // A null vorgabe clears the field to an empty string, not null, so the whitespace
            // checks in the can-execute methods treat it as empty.
            LagerPlatz = vorgabe != null ? vorgabe.LagerPlatzName : string.Empty;
            // With a null vorgabe, the comparison key is null, so no bereich matches and the
            // selection is cleared. A null LagerPlatzBereiche list also leaves LagerPlatzBereich
            // null.
            LagerPlatzBereich = LagerPlatzBereiche?.FirstOrDefault(b => b.WarenLagerBereich.Key == vorgabe?.LagerBereich?.Key);
        }

        /// <summary>
        /// Occurs when page is showing
        /// </summary>
        /// <param name="isPushed">Identifier if page is pushed in navigation page</param>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Handlers are attached only while the page is visible and detached in OnDisappearing,
            // so a hidden page does not react to request results.
            ChangeVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnSucceeded;
            DeleteVorgabeplatzServiceRequest.OnSucceeded += DeleteVorgabeplatzServiceRequestOnSucceeded;
        }

        /// <summary>
        /// Occurs when page is hiding
        /// </summary>
        /// <param name="isPopped">Identifier if page is popped of navigation page</param>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ChangeVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnSucceeded;
            DeleteVorgabeplatzServiceRequest.OnSucceeded -= DeleteVorgabeplatzServiceRequestOnSucceeded;
        }

        /// <summary>
        /// Executes the submit lagerplatz command
        /// </summary>
        private void SubmitLagerPlatz()
        {
            // Sends the typed lagerplatz name, in contrast to the LagerPlatzBereich setter, which
            // sends a bereich object.
            ChangeVorgabeplatzServiceRequest.SetVorgabe(LagerPlatz);
            ChangeVorgabeplatzServiceRequest.Refresh();
        }

        /// <summary>
        /// Executes the delete remove vorgabe command
        /// </summary>
        private void SubmitRemoveLagerPlatz()
        {
            DeleteVorgabeplatzServiceRequest.Refresh();
        }

        /// <summary>
        /// Defines when the lagerplatz command button can executed
        /// </summary>
        private bool IsLagerPlatzCommandButtonEnabled()
        {
            // Returns false when the typed name is blank or equals the stored name. In every
            // other case the button stays enabled.
            if (string.IsNullOrWhiteSpace(LagerPlatz) || (VorgabeFromGetRequest != null && VorgabeFromGetRequest.LagerPlatzName == LagerPlatz))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Defines when the remove command button can executed
        /// </summary>
        private bool IsRemoveVorgabeCommandButtonEnabled()
        {
            // Remove is disabled only when neither a lagerplatz name nor a bereich with a non-zero
            // key is set.
            if (string.IsNullOrWhiteSpace(LagerPlatz) && (LagerPlatzBereich?.WarenLagerBereich == null || LagerPlatzBereich.WarenLagerBereich.Key == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Executes when delete request succeeded
        /// </summary>
        private void DeleteVorgabeplatzServiceRequestOnSucceeded()
        {
            // VorgabeFromGetRequest is cleared before SetVorgabeplatz, so the bereich comparison
            // in the setter no longer matches the deleted vorgabe.
            VorgabeFromGetRequest = null;
            SetVorgabeplatz(null);
        }

        /// <summary>
        /// Executed when change request succeeded
        /// </summary>
        private void ChangeVorgabeplatzServiceRequestOnSucceeded()
        {
            var vorgabe = ChangeVorgabeplatzServiceRequest.Result;
            // VorgabeFromGetRequest must be assigned before SetVorgabeplatz. Otherwise, setting
            // LagerPlatzBereich would see a different key and send the change request again.
            VorgabeFromGetRequest = vorgabe;
            SetVorgabeplatz(vorgabe);
        }
    }
}
