using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// Transfer whose target is a transfer place.
    /// </summary>
    public interface IUmlagerungAufUmlagerungsPlatz : IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey>
    {
    }
}
