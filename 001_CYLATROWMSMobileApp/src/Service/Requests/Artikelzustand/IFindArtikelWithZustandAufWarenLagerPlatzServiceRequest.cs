/*
 * Combines a keyword article search with a list request, both over
 * ArtikelWithZustandAufWarenLagerPlatzItem, and adds an int WarenLagerPlatzId as input.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public interface IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<ArtikelWithZustandAufWarenLagerPlatzItem>,
        IArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelWithZustandAufWarenLagerPlatzItem>
    {
        int WarenLagerPlatzId { get; set; }
    }
}
