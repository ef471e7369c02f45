namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    /// <summary>
    /// Open positions of one order, searched by keyword.
    /// </summary>
    public interface IOffenePositionenDerBestellungServiceRequestMitKeyword : IOffenePositionenDerBestellungServiceRequest
    {
    }
}
