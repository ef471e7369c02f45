using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// List of places, each with its quantity.
    /// </summary>
    public interface ILagerPlatzListWithMengeServiceRequest : IServiceListRequest<WarenLagerPlatzWithMenge>
    {
    }
}
