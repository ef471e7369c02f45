using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Number of picking trolleys per status.
    /// </summary>
    public interface IGetPickwagenAnzahlServiceRequest : IServiceListRequest<CategoryData<KommissionierwagenStatus>>
    {
    }
}
