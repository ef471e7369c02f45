/*
 * Contract to hide or show the on-screen keyboard.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IKeyboardVisibilityChanger
    {
        void HideKeyboard();
        void ShowKeyboard();
    }
}
