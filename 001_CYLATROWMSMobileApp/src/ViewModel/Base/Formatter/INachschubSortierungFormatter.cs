using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for NachschubSortierung values.
    /// </summary>
    public interface INachschubSortierungFormatter : IEnumFormatter<NachschubSortierung>
    {
    }
}
