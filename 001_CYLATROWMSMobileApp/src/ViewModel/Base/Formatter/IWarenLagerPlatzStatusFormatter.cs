using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for LagerPlatzStatus values.
    /// </summary>
    public interface IWarenLagerPlatzStatusFormatter : IEnumFormatter<LagerPlatzStatus>
    {
    }
}
