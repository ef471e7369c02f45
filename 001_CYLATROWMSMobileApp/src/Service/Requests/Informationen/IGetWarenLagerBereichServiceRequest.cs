using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <summary>
    /// Lists all storage areas.
    /// </summary>
    public interface IGetWarenLagerBereichServiceRequest : IServiceListRequest<WarenLagerBereich>
    {
    }
}
