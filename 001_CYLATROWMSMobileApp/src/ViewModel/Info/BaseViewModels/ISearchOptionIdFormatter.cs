using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    /// <summary>
    /// Display text for SearchOptionId values.
    /// </summary>
    public interface ISearchOptionIdFormatter : IEnumFormatter<SearchOptionId>
    {
    }
}
