namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// Collective move whose target is a transfer place.
    /// </summary>
    public interface IUmlagerungAufUmlagerungsPlatzServiceRequest : IUmlagerungServiceRequest
    {
    }
}
