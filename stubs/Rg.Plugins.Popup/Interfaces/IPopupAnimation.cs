// Stand-in for Rg.Plugins.Popup.Interfaces.Animations.IPopupAnimation (Rg.Plugins.Popup): the
// animation a popup page is shown and hidden with.
namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation
    {
    }
}
