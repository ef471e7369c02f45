using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for LagerPlatzTyp values.
    /// </summary>
    public interface IWarenLagerPlatzTypFormatter : IEnumFormatter<LagerPlatzTyp>
    {
    }
}
