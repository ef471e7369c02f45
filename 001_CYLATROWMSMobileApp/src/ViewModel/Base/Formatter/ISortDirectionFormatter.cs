using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for SortDirection values.
    /// </summary>
    public interface ISortDirectionFormatter : IEnumFormatter<SortDirection>
    {
    }
}
