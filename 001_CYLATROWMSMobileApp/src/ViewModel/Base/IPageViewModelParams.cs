/*
 * Extends IBaseViewModelParams with page-level services for user state, navigation, alerts, action
 * sheets and popups. INavigationService is qualified with the Domain namespace, so exactly that
 * type is used.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public interface IPageViewModelParams : IBaseViewModelParams
    {
        UserStateViewModel UserStateViewModel { get; }
        CYLATRO.WMS.MobileApp.Domain.INavigationService NavigationService { get; }

        IAlertService AlertService { get; }

        IActionSheetService ActionSheetService { get; }

        IPopupService PopupNavigationService { get; }
    }
}
