/*
 * Startup variant of the server entry page. It fills in a localized default server name and adds
 * an explanation text.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class EnterMobileServerViewModel : ViewModel.Generic.EnterMobileServerViewModel
    {
        public string ExplanationText { get; }

        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel) : base(parameters, domainModel)
        {
            ServerName = LocalizationProvider.Localize("Startup_EnterIpAdressItem_DefaultName");
            ExplanationText = LocalizationProvider.Localize("Startup_EnterIpAdressItem_Explanation");

            // Initial focus goes to the IP address, the one field this page leaves without a
            // default.
            DesiredFocusIdentifier = nameof(IpAddress);
        }
    }
}
