/*
 * Service-level contract with the same action sheet signature as the presenter interface.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IActionSheetService
    {
        void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons);
    }
}
