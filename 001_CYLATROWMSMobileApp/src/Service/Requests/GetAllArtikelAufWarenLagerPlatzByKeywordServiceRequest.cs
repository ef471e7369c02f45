/*
 * Adds no members of its own; it is GetAllArtikelAufWarenLagerPlatzServiceRequest exposed under
 * the keyword interface.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest : GetAllArtikelAufWarenLagerPlatzServiceRequest,
        IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest
    {
        public GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest(IServiceProvider serviceProvider) : base(
            serviceProvider)
        {
        }
    }
}
