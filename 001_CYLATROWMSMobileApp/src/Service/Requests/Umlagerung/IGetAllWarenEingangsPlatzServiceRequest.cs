namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// All goods-in places with their quantities.
    /// </summary>
    public interface IGetAllWarenEingangsPlatzServiceRequest : ILagerPlatzListWithMengeServiceRequest
    {
    }
}
