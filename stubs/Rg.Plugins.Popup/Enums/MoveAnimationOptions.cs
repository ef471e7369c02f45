// Stand-in for Rg.Plugins.Popup.Enums.MoveAnimationOptions (Rg.Plugins.Popup): where a popup
// animation starts or ends; only the value the app uses.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center
    }
}
