/*
 * Declares the state of a stock reduction on one storage place: the booking line for an
 * ArtikelAufPlatzMitMhdChargen, the place, a comment, and the request object that sends the
 * booking.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public interface IMinusbuchung : IDomainModel, INotifyPropertyChanged
    {
        WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> BuchungArtikel { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        string Comment { get; set; }
        IMinusbuchungServiceRequest MinusbuchungServiceRequest { get; }
    }
}
