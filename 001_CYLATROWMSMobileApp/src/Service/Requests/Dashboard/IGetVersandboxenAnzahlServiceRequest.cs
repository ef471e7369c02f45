using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Number of shipping boxes per status.
    /// </summary>
    public interface IGetVersandboxenAnzahlServiceRequest : IServiceListRequest<CategoryData<BoxPlatzStatus>>
    {
    }
}
