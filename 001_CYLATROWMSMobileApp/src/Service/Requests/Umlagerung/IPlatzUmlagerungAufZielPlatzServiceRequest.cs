namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    /// <summary>
    /// Place-to-place move whose target is a target place.
    /// </summary>
    public interface IPlatzUmlagerungAufZielPlatzServiceRequest : IPlatzUmlagerungServiceRequest
    {
    }
}
