/*
 * List request whose item type must be ArtikelAufPlatzMitMhdChargen or a subclass of it.
 * OnDidAppendMhdChargen uses that same type parameter, so subscribers receive the derived type
 * without casting.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;

using System;


namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public interface IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen> : IServiceListRequest<TArtikelAufPlatzMitMhdChargen>
        where TArtikelAufPlatzMitMhdChargen : ArtikelAufPlatzMitMhdChargen
    {
        event Action<TArtikelAufPlatzMitMhdChargen> OnDidAppendMhdChargen;
    }
}
