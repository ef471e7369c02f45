/*
 * Wraps a storage-place suggestion for list display, exposing its name and a color resource key.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class LeererPlatzViewModel : BaseViewModel
    {
        public LeererPlatzViewModel(IBaseViewModelParams parameters, WarenLagerPlatzVorschlag platz) : base(parameters)
        {
            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            Model = platz;

            Name = platz.Name;
            // IsVorgabe takes precedence over IsPlatzWoArtikelLag, so a place with both flags gets
            // the Vorgabe key. A place with neither flag gets an empty string.
            Color = platz.IsVorgabe ? "VorgabeLagerPlatzBackgroundColor" : platz.IsPlatzWoArtikelLag ? "BisherigerLagerPlatzBackgroundColor" : string.Empty;
        }

        public string Name { get; protected set; }
        public string Color { get; }

        public WarenLagerPlatzVorschlag Platz { get; set; }

    }
}
