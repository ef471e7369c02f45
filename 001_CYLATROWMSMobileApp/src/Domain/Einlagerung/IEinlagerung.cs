using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{
    /// <summary>
    /// Storing goods from a goods-in place: a transfer whose articles carry the goods-in booking
    /// data.
    /// </summary>
    public interface IEinlagerung : IUmlagerung<WarenBuchungArtikelInfoEinlagerung>
    {
    }
}
