namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// Collective move whose target is a target place.
    /// </summary>
    public interface IUmlagerungAufZielPlatzServiceRequest : IUmlagerungServiceRequest
    {
    }
}
