using CYLATRO.WMS.MobileApp.Model.WarenLager;

namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    /// <summary>
    /// Lists the warehouses that can be chosen as transfer targets.
    /// </summary>
    public interface IGetAllWarenLagerServiceRequest : IServiceListRequest<UmlagerungsWarenLager>
    {
    }
}
