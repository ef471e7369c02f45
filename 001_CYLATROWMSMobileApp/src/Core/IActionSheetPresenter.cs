/*
 * Contract for showing a titled action sheet with cancel, destruction and extra buttons.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IActionSheetPresenter
    {
        void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons);
    }
}
