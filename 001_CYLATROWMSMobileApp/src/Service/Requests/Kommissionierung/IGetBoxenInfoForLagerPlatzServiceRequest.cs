/*
 * List request for the BoxPlatzAllInfo entries tied to one PlatzId.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface IGetBoxenInfoForLagerPlatzServiceRequest : IServiceListRequest<BoxPlatzAllInfo>
    {
        int PlatzId { get; set; }
    }
}
