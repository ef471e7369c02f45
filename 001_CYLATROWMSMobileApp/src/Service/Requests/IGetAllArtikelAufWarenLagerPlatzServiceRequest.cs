/*
 * Joins a keyword search and a list request, both over ArtikelAufPlatzMitMhdChargen, with the
 * place given as an int PlatzId.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IGetAllArtikelAufWarenLagerPlatzServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<ArtikelAufPlatzMitMhdChargen>
        , ViewModel.Generic.IArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelAufPlatzMitMhdChargen>
    {
        int PlatzId { get; set; }
    }
}
