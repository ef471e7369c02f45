namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// All transfer places with their quantities.
    /// </summary>
    public interface IGetAllUmlagerungsPlatzServiceRequest : ILagerPlatzListWithMengeServiceRequest
    {
    }
}
