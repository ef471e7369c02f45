/*
 * Object request returning InventurDaten that submits an Artikel list for one LagerPlatzId within
 * InventurId, plus a Done flag.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;

using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface ISaveArtikelServiceRequest : IServiceObjectRequest<InventurDaten>
    {
        int InventurId { get; set; }
        int LagerPlatzId { get; set; }
        bool Done { get; set; }

        List<ArtikelInventur> Artikel { get; set; }
    }
}
