using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Lists all picking trolleys.
    /// </summary>
    public interface IGetAllKommissionierwagenServiceRequest : IServiceListRequest<Kommissionierwagen>
    {
    }
}
