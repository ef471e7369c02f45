/*
 * Binds the generic Umlagerung base, typed on WarenBuchungArtikelInfoWithArtikelKey, to the
 * UmlagerungAufZielPlatz service requests; all behaviour comes from the base, and the class only
 * exposes it through IUmlagerungAufZielPlatz.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class UmlagerungAufZielPlatz : 
        Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>, 
        IUmlagerungAufZielPlatz
    {
        /// <summary>
        /// The ZielPlatz-specific request interfaces decide which implementations can be injected;
        /// all three arguments go unchanged to the base constructor.
        /// </summary>
        public UmlagerungAufZielPlatz(
            ILocalizationProvider localizationProvider,
            IUmlagerungAufZielPlatzServiceRequest umlagerungServiceRequest,
            IPlatzUmlagerungAufZielPlatzServiceRequest platzUmlagerungServiceRequest
            ) : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
        {
        }
    }
}
