/*
 * Inventory held in memory with lists of places and log entries. Both lists are created empty in
 * the constructor and have no setters, so callers add to them and can never replace them or find
 * them null.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Inventur
{
    public class InventurForFake : Inventur
    {
        public InventurForFake()
        {
            Plaetze = new List<WarenLagerPlatzForFake>();
            Log = new List<ArtikelAufWarenLagerPlatzItemForFake>();
        }

        public List<WarenLagerPlatzForFake> Plaetze { get; }
        public List<ArtikelAufWarenLagerPlatzItemForFake> Log { get; }
    }
}
