/*
 * A contract for a view exposing a settable view model that raises property-change notifications.
 */
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public interface IOnDemandView<TViewModel>
        where TViewModel : INotifyPropertyChanged
    {
        TViewModel ViewModel { get; set; }
    }
}
