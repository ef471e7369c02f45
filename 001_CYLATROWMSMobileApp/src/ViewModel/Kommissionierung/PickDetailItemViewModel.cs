/*
 * Holds one name and value text pair as a view model; both are plain auto-properties that raise no
 * change notification.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PickDetailItemViewModel : BaseViewModel
    {
        public PickDetailItemViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
