using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    /// <summary>
    /// List of order positions as articles.
    /// </summary>
    public interface IFindArtikelFromBestellungServiceRequest : IServiceListRequest<ArtikelFromBestellung>
    {
    }
}
