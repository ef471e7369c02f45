namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Finds a place by name that holds stock.
    /// </summary>
    public interface ILagerPlatzMitBestandServiceRequest : ILagerPlatzServiceRequest
    {
    }
}
