/*
 * Object request returning a WarenLagerPlatz for a Name, with a CheckActive flag as an extra
 * input.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface ILagerPlatzServiceRequest : IServiceObjectRequest<WarenLagerPlatz>
    {
        string Name { get; set; }
        bool CheckActive { get; set; }
    }
}
