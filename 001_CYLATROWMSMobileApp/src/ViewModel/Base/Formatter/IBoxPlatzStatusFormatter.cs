using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for BoxPlatzStatus values.
    /// </summary>
    public interface IBoxPlatzStatusFormatter : IEnumFormatter<BoxPlatzStatus>
    {
    }
}
