/*
 * Page for entering a mobile server's name and URL, testing the URL and saving the server.
 * IMobileServerDomain holds the server being edited (MobileServerInProcess) and the test request.
 * Each field setter writes straight into MobileServerInProcess and re-evaluates both commands, and
 * changing the URL clears the stored Version. Domain and request events are attached in
 * OnAppearing and detached in OnDisappearing, so results only reach the page while it is shown.
 * Both the success alert and the failure alert offer a positive button that runs SaveCommand.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    ///     View Model for <see cref="EnterMobileServerView" />
    /// </summary>
    public class EnterMobileServerViewModel : PageViewModel
    {
        // ReSharper disable once InconsistentNaming
        private const string TestIpProgressDialogId = nameof(EnterMobileServerViewModel) + ".TestIp";

        private readonly IMobileServerDomain domainModel;

        private string serverName;
        private string ipAddress;
        private string serverNamePlaceholder;
        private string ipAddressPlaceholder;
        private string testIpButtonText;
        private string saveButtonText;

        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel)
            : base(parameters)
        {
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            TestIpServiceRequest = domainModel.TestIpServiceRequest;

            // The backing fields are set directly, not through the setters. The setters call
            // OnCanExecuteChanged on commands that are only created further down, and they would
            // write the values back to the domain.
            serverName = this.domainModel.MobileServerInProcess?.Name;
            ipAddress = this.domainModel.MobileServerInProcess?.Url;

            Title = LocalizationProvider.Localize("EnterIpAdressItem_Title");
            ServerNamePlaceholder = LocalizationProvider.Localize("EnterIpAdressItem_Name");
            IpAddressPlaceholder = LocalizationProvider.Localize("EnterIpAdressItem_IpAddress");
            TestIpButtonText = LocalizationProvider.Localize("EnterIpAdressItem_TestIp");
            SaveButtonText = LocalizationProvider.Localize("EnterIpAdressItem_Save");

            // Confirming the name field moves the focus to the IP address field.
            ServerNameCompletedCommand = CreateCommand(() => { SetFocus(nameof(IpAddress)); });
            // The domain does the actual work. The enabled checks re-run whenever a setter or the
            // refreshing handler calls OnCanExecuteChanged.
            TestIpCommand = CreateCommand(this.domainModel.TestUrl, IsTestIpButtonEnabled);
            SaveCommand = CreateCommand(this.domainModel.SaveMobileServerInProcess, IsSaveButtonEnabled);
        }

        public ITestIpServiceRequest TestIpServiceRequest { get; set; }

        /// <summary>
        ///     Gets or sets the name
        /// </summary>
        public string ServerName
        {
            get => serverName;
            set
            {
                // The field is updated before the commands are refreshed, so IsInputComplete sees
                // the new value.
                Set(ref serverName, value);

                // With no server in process, the name is kept only on this page.
                if (domainModel?.MobileServerInProcess != null)
                {
                    domainModel.MobileServerInProcess.Name = value;
                }

                TestIpCommand.OnCanExecuteChanged();
                SaveCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        ///     Gets or sets the ip address
        /// </summary>
        public string IpAddress
        {
            get => ipAddress;
            set
            {
                Set(ref ipAddress, value);

                // The comparison yields null when the stored URL is null, so Version is then kept.
                // A stored URL that differs from the new value clears the Version from an earlier
                // test.
                if (domainModel.MobileServerInProcess.Url?.Equals(value) == false)
                {
                    domainModel.MobileServerInProcess.Version = null;
                }

                // Unlike ServerName, this setter expects MobileServerInProcess to be non-null.
                domainModel.MobileServerInProcess.Url = value;

                TestIpCommand.OnCanExecuteChanged();
                SaveCommand.OnCanExecuteChanged();
            }
        }

        public string ServerNamePlaceholder
        {
            get => serverNamePlaceholder;
            set => Set(ref serverNamePlaceholder, value);
        }

        public string IpAddressPlaceholder
        {
            get => ipAddressPlaceholder;
            set => Set(ref ipAddressPlaceholder, value);
        }

        public string TestIpButtonText
        {
            get => testIpButtonText;
            set => Set(ref testIpButtonText, value);
        }

        public string SaveButtonText
        {
            get => saveButtonText;
            set => Set(ref saveButtonText, value);
        }

        public RelayCommand ServerNameCompletedCommand { get; }

        /// <summary>
        ///     Gets the command for testing the ip
        /// </summary>
        public RelayCommand TestIpCommand { get; }

        public RelayCommand SaveCommand { get; }

        /// <summary>
        ///     Checks if every neccessary field is filled out.
        /// </summary>
        public bool IsInputComplete()
        {
            // Both fields need non-whitespace text. Example: ServerName "Lager" with IpAddress " "
            // gives false, which disables both buttons.
            if (string.IsNullOrWhiteSpace(ServerName))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(IpAddress))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Checks if the ip can be tested
        /// </summary>
        public bool IsTestIpButtonEnabled()
            => IsInputComplete() && !IsBusy;

        /// <summary>
        ///     Checks if the data can be saved
        /// </summary>
        public bool IsSaveButtonEnabled()
            => IsInputComplete();

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Tied to page visibility; OnDisappearing removes exactly these four handlers.
            domainModel.PropertyChanged += DomainModel_OnPropertyChanged;
            domainModel.TestIpServiceRequest.OnIsRefreshingChanged += TestIpServiceRequestOnIsRefreshingChanged;
            domainModel.TestIpServiceRequest.OnSucceeded += DomainModel_OnTestIpSucceeded;
            domainModel.TestIpServiceRequest.OnThrewException += DomainModel_OnTestIpFailed;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            domainModel.PropertyChanged -= DomainModel_OnPropertyChanged;
            domainModel.TestIpServiceRequest.OnIsRefreshingChanged -= TestIpServiceRequestOnIsRefreshingChanged;
            domainModel.TestIpServiceRequest.OnSucceeded -= DomainModel_OnTestIpSucceeded;
            domainModel.TestIpServiceRequest.OnThrewException -= DomainModel_OnTestIpFailed;
        }

        private void DomainModel_OnTestIpFailed(Exception exception)
        {
            DisplayFailureAlert(exception);
        }

        private void DisplayFailureAlert(Exception exception)
        {
            // A trailing period is trimmed because the reason is placed inside a localized
            // sentence. A null exception or message selects the text without a reason.
            string reason = exception?.Message?.TrimEnd('.');
            string alertMessage = reason != null
                ? LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Message_With_Reason", reason)
                : LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Message");

            // Even after a failed test, the positive button saves the entered server.
            AlertService.DisplayAlert(LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Title"),
                alertMessage,
                LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Positive_Button"),
                () => { SaveCommand.Execute(null); },
                LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Negative_Button"));
        }

        private void DomainModel_OnTestIpSucceeded()
        {
            // A test that succeeds with a null Result is treated as a failure and shows the alert
            // without a reason.
            Model.MobileServer result = TestIpServiceRequest.Result;
            if (result != null)
            {
                // The version is stored before the alert, so saving from its positive button
                // includes it.
                domainModel.MobileServerInProcess.Version = result.Version;
                AlertService.DisplayAlert(LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Title"),
                    LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Message"),
                    LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Positive_Button"),
                    () => { SaveCommand.Execute(null); },
                    LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Negative_Button"));
            }
            else
            {
                DisplayFailureAlert(null);
            }
        }

        private void DomainModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The fields are refreshed through the setters, so the values are written back to the
            // new server and both commands re-evaluate. Because the URL is unchanged, its Version
            // is kept.
            if (e.PropertyName == nameof(IMobileServerDomain.MobileServerInProcess))
            {
                ServerName = domainModel.MobileServerInProcess.Name;
                IpAddress = domainModel.MobileServerInProcess.Url;
            }
        }

        private void TestIpServiceRequestOnIsRefreshingChanged(bool isRefreshing)
        {
            // IsBusy disables TestIpCommand while the test runs. SaveCommand is not refreshed
            // because its check ignores IsBusy.
            IsBusy = isRefreshing;
            TestIpCommand.OnCanExecuteChanged();

            if (isRefreshing)
            {
                // The same id is passed to Dismiss, so the dialog opened here is the one closed
                // when refreshing ends.
                ProgressService.Show(TestIpProgressDialogId);
                return;
            }

            ProgressService.Dismiss(TestIpProgressDialogId);
        }
    }
}
