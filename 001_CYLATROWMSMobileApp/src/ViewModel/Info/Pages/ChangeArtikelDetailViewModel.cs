using System;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    /// <summary>
    /// View model definitions for change artikel details view
    /// </summary>
    public class ChangeArtikelDetailViewModel : PageViewModel
    {
        #region constructors

        /// <summary>
        /// The info domain.
        /// </summary>
        private readonly IInfoDomain infoDomain;

        /// <summary>
        /// Creates an instance of <see cref="ChangeArtikelDetailViewModel"/>
        /// </summary>
        public ChangeArtikelDetailViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain)
            : base(parameters)
        {
            this.infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));

            // The title takes the detail's CustomName. Null-conditional access keeps construction
            // working even when no detail has been set yet.
            Title = LocalizationProvider.Localize("ChangeArtikelDetail_Title", infoDomain.ChangeArtikelDetailServiceRequest?.ArtikelDetail?.CustomName);
            CancelButtonText = LocalizationProvider.Localize("ChangeArtikelDetail_Cancel");
            SubmitButtonText = LocalizationProvider.Localize("ChangeArtikelDetail_Submit");
            CancelButtonCommand = CreateCommand(Cancel, "SubmitCancelButton");
            SubmitButtonCommand = CreateCommand(ChangeDetail, CanExecuteChangeDetail, "SubmitButton");

            // Focus requests target the element registered under "Value", the input for the new
            // value.
            DesiredFocusIdentifier = "Value";
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the current value of the detail
        /// </summary>
        public string OldValue => infoDomain.ChangeArtikelDetailServiceRequest?.ArtikelDetail?.Value;

        /// <summary>
        /// Gets or sets the new artikel detail value
        /// </summary>
        public string NewValue
        {
            get => newValue;
            set
            {
                // CanExecute is re-evaluated on every assignment, even when Set reports no change.
                Set(ref newValue, value);
                SubmitButtonCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the title of the cancel button
        /// </summary>
        public string CancelButtonText { get; }

        /// <summary>
        /// Gets the cancel command
        /// </summary>
        public RelayCommand CancelButtonCommand { get; }

        /// <summary>
        /// Gets the title of the save button
        /// </summary>
        public string SubmitButtonText { get; }

        /// <summary>
        /// Gets the save command
        /// </summary>
        public RelayCommand SubmitButtonCommand { get; }

        #endregion

        #region private methods

        /// <summary>
        /// Cancels the changing of the detail
        /// </summary>
        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }

        /// <summary>
        /// Changes the detail and sends request
        /// </summary>
        private void ChangeDetail()
        {
            // Writes the new value into the request's existing detail object, so OldValue reads
            // the new value from then on. This requires a non-null request and detail.
            infoDomain.ChangeArtikelDetailServiceRequest.ArtikelDetail.Value = NewValue;
            infoDomain.ChangeArtikelDetailServiceRequest.Refresh();
        }

        /// <summary>
        /// Determines whether the change is executable or not
        /// </summary>
        /// <returns>true, if the change is executable, otherwise false</returns>
        private bool CanExecuteChangeDetail()
        {
            // Allows whitespace but not an empty string, and does not compare the new value with
            // OldValue.
            return !string.IsNullOrEmpty(NewValue);
        }

        #endregion
        #region private fields

        private string newValue;

        #endregion
    }
}
