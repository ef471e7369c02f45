/*
 * Object request returning WarenBuchungSuccessfull; its inputs are the WarenBuchung plus
 * ArtikelZustand and WarenLagerPlatz as ints.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public interface IChangeArtikelZustandServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
    {
        WarenBuchungArtikelZustand WarenBuchung { get; set; }
        int ArtikelZustand { get; set; }
        int WarenLagerPlatz { get; set; }
    }
}
