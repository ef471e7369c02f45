/*
 * Looks up articles by number in lists already loaded; returning a List lets one number match
 * several articles.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface ILoadedArtikelContainer<TArtikel>
        where TArtikel : Artikel
    {
        List<TArtikel> FindArtikelInLoadedLists(string artikelNummer);
    }
}
