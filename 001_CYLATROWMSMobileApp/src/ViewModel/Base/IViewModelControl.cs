/*
 * Controls focus by a string identifier, and SetFocus reports success as a bool.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public interface IViewModelControl
    {
        bool SetFocus(string identifier);
        bool HasFocus();
        string GetFocusIdentifier();
    }
}
