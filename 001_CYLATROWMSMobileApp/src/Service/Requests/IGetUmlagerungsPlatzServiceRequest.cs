namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Finds a transfer place by name, with its quantity.
    /// </summary>
    public interface IGetUmlagerungsPlatzServiceRequest : ILagerPlatzWithMengeServiceRequest
    {
    }
}
