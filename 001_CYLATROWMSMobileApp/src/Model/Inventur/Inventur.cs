/*
 * Inventory record with creation time, comment and status. Only VerbliebenePlaetze is routed
 * through Set, so it is the one property handled by the base class's change logic.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Inventur
{
    public class Inventur : KeyObject
    {
        public DateTime AngelegtAm { get; set; }
        public string Kommentar { get; set; }
        public InventurStatus Status { get; set; }

        private int verbliebenePlaetze;
        public int VerbliebenePlaetze
        {
            get => verbliebenePlaetze;
            set => this.Set(ref verbliebenePlaetze, value);
        }
    }
}
