/*
 * Reuses the generic mobile server entry view model unchanged for the settings area. The only
 * addition is setting DesiredFocusIdentifier to the name ServerName.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class EnterMobileServerViewModel : Generic.EnterMobileServerViewModel
    {
        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel) 
            : base(parameters, domainModel)
        {
            DesiredFocusIdentifier = nameof(ServerName);
        }
    }
}
