/*
 * Bundles the data used while picking one pick list: the current position with its quantity and
 * the quantity already picked, the number of orders, the allowed Mhd and Charge combinations, an
 * overview of positions, the boxes, and the results of swapping and repacking boxes.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PickDaten : ObservableObject
    {
        public int PicklisteKey { get; set; }
        public PicklistenPosition PicklistenPos { get; set; }
        public double PicklistenMenge { get; set; }
        public double PicklistenPickedMenge { get; set; }
        public int AnzahlBestellungen { get; set; }
        public List<ArtikelAufWarenLagerPlatzItem> ValidMhdChargeCombinations { get; set; }
        public List<PicklistenPosInUebersicht> PositionenUebersicht { get; set; }
        public List<BoxPlatz.BoxPlatz> Boxen { get; set; }
        public BoxenTauschenResult BoxenTauschenResult { get; set; }
        public BoxPlatzUmlagern BoxenUmpacken { get; set; }
    }
}
