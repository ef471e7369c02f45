/*
 * Keyword article search over plain Artikel, with an int LieferantKey as an extra input.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IFindLieferantenArtikelServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
    {
        int LieferantKey { get; set; }
    }
}
