using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Warehouse options as configured for the client.
    /// </summary>
    public interface IOptionenServiceRequest : IServiceObjectRequest<ClientWarenLagerOptions>
    {
    }
}
