namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// Finds a goods-in place by name, with its quantity.
    /// </summary>
    public interface IGetWarenEingangsPlatzServiceRequest : ILagerPlatzWithMengeServiceRequest
    {
    }
}
