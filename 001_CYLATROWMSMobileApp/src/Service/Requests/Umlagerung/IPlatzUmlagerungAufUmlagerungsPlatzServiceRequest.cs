namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// Place-to-place move whose target is a transfer place.
    /// </summary>
    public interface IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest : IPlatzUmlagerungServiceRequest
    {
    }
}
