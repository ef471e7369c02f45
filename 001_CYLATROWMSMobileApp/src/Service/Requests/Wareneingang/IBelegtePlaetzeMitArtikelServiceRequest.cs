/*
 * List request for the WarenLagerPlatzVorschlag entries of one ArtikelId;
 * ILeerePlaetzeFuerArtikelServiceRequest has the same shape.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IBelegtePlaetzeMitArtikelServiceRequest : IServiceListRequest<WarenLagerPlatzVorschlag>
    {
        int ArtikelId { get; set; }
    }
}
