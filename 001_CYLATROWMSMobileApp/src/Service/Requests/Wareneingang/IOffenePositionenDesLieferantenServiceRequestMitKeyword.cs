namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    /// <summary>
    /// Open positions of one supplier, searched by keyword.
    /// </summary>
    public interface IOffenePositionenDesLieferantenServiceRequestMitKeyword : IOffenePositionenDesLieferantenServiceRequest
    {
    }
}
