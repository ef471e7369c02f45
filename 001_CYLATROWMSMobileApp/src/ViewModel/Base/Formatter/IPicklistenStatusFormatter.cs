using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for PicklistenStatus values.
    /// </summary>
    public interface IPicklistenStatusFormatter : IEnumFormatter<PicklistenStatus>
    {
    }
}
