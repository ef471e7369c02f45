/*
 * Plain request with no typed result that sends an ArtikelDetail for the article with ArtikelId.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IChangeArtikelDetails : IServiceRequest
    {
        int ArtikelId { get; set; }
        ArtikelDetail ArtikelDetail { get; set; }
    }
}
