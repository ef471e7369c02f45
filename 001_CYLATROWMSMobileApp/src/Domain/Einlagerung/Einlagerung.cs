/*
 * Einlagerung adds no logic of its own: it fixes the generic Umlagerung base to
 * WarenBuchungArtikelInfoEinlagerung items and exposes it as IEinlagerung.
 */
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{
    public class Einlagerung : Umlagerung<WarenBuchungArtikelInfoEinlagerung>, IEinlagerung
    {
        /// <summary>
        /// Passes all three dependencies unchanged to the base constructor and does nothing else.
        /// </summary>
        public Einlagerung(ILocalizationProvider localizationProvider, IUmlagerungServiceRequest umlagerungServiceRequest, IPlatzUmlagerungServiceRequest platzUmlagerungServiceRequest)
            : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
        { }
    }
}
