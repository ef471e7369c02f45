/*
 * Adds no members of its own: the page size of five, keyword trimming and the fetch all come from
 * the base request. Only the implemented interface differs.
 */
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public class FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest : FindArtikelWithZustandAufWarenLagerPlatzServiceRequest,
        IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest
    {
        public FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest(IServiceProvider serviceProvider) : base(
            serviceProvider)
        {
        }
    }
}
