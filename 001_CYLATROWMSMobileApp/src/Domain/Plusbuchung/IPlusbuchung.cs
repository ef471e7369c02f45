/*
 * Declares the state of a stock addition on one storage place: the booking line, the place, a
 * comment and the request that sends it. Unlike IMinusbuchung, it inherits neither IDomainModel
 * nor INotifyPropertyChanged, and it books a plain Artikel.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    public interface IPlusbuchung
    {
        WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> BuchungArtikel { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        string Comment { get; set; }
        IPlusbuchungServiceRequest PlusbuchungServiceRequest { get; }
    }
}
