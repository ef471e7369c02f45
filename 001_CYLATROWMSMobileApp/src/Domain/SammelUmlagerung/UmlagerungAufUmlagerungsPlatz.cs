/*
 * Binds the generic Umlagerung base, typed on WarenBuchungArtikelInfoWithArtikelKey, to the
 * UmlagerungAufUmlagerungsPlatz service requests, so whatever the base does runs against those
 * requests; the class adds no members of its own.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class UmlagerungAufUmlagerungsPlatz : 
        Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>, 
        IUmlagerungAufUmlagerungsPlatz
    {
        /// <summary>
        /// The specific interface types fix which request implementations can be injected; all
        /// three arguments go unchanged to the base constructor, with nothing stored here.
        /// </summary>
        public UmlagerungAufUmlagerungsPlatz(
            ILocalizationProvider localizationProvider,
            IUmlagerungAufUmlagerungsPlatzServiceRequest umlagerungServiceRequest,
            IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest platzUmlagerungServiceRequest
            ) : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
        {
        }
    }
}
