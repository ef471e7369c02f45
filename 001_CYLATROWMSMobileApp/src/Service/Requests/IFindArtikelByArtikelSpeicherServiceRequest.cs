/*
 * Generic search request: the input is SearchKeyword, and ArtikelList exposes the results as a
 * read-only ObservableCollection whose items must derive from Artikel.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> : IServiceRequest
            where TArtikel : Artikel
    {
        string SearchKeyword { get; set; }
        ObservableCollection<TArtikel> ArtikelList { get; }
    }
}
