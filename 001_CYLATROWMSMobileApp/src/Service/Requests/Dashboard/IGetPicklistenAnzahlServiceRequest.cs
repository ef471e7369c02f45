using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Number of pick lists per status.
    /// </summary>
    public interface IGetPicklistenAnzahlServiceRequest : IServiceListRequest<CategoryData<PicklistenStatus>>
    {
    }
}
