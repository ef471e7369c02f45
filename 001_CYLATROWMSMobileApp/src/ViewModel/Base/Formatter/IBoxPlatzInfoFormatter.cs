using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for BoxPlatzInfo values.
    /// </summary>
    public interface IBoxPlatzInfoFormatter : IEnumFormatter<BoxPlatzInfo>
    {
    }
}
