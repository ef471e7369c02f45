using CYLATRO.WMS.MobileApp.Model.Lizenz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Licences of the client.
    /// </summary>
    public interface ILizenzenServiceRequest : IServiceObjectRequest<ClientLizenzen>
    {
    }
}
