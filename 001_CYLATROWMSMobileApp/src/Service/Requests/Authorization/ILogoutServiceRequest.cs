namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Ends the current session.
    /// </summary>
    public interface ILogoutServiceRequest : IServiceObjectRequest<bool>
    {
    }
}
