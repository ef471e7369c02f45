/*
 * Object request returning a WarenLagerPlatzWithMenge for a given Name.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface ILagerPlatzWithMengeServiceRequest : IServiceObjectRequest<WarenLagerPlatzWithMenge>
    {
        string Name { get; set; }
    }
}
