// Stand-in for Rg.Plugins.Popup.Contracts.IPopupNavigation (Rg.Plugins.Popup): the stack of popup
// pages shown above the navigation stack, the top one last.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}
