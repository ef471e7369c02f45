/*
 * List request of Artikel with a SearchKeyword input, paged by Offset, Limit and Append.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IFindArtikelByKeywordServiceListRequest : IServiceListRequest<Artikel>
    {
        string SearchKeyword { get; set; }
    }
}
