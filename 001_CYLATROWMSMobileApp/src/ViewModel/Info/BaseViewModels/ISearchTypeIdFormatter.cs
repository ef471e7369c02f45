using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    /// <summary>
    /// Display text for SearchTypeId values.
    /// </summary>
    public interface ISearchTypeIdFormatter : IEnumFormatter<SearchTypeId>
    {
    }
}
