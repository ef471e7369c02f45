using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    /// <summary>
    /// Transfer whose target is a target place.
    /// </summary>
    public interface IUmlagerungAufZielPlatz : IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey>
    {
    }
}
