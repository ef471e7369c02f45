using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for KommissionierwagenStatus values.
    /// </summary>
    public interface IKommissionierwagenStatusFormatter : IEnumFormatter<KommissionierwagenStatus>
    {
    }
}
