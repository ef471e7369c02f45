/*
 * List request for the WarenLagerPlatzVorschlag entries of one ArtikelId, mirroring
 * IBelegtePlaetzeMitArtikelServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILeerePlaetzeFuerArtikelServiceRequest : IServiceListRequest<WarenLagerPlatzVorschlag>
    {
        int ArtikelId { get; set; }
    }
}
