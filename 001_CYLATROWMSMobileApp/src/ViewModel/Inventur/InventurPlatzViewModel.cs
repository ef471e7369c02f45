/*
 * Turns one storage place of an inventory into a list row: its name, whether it has been counted,
 * and a detail text with the formatted actual and target quantities.
 */
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class InventurPlatzViewModel : BaseViewModel
    {
        public InventurPlatzViewModel([NotNull] IBaseViewModelParams parameters,
                                  [NotNull] WarenLagerPlatzInventur platz,
                                  [NotNull] IMengeFormatter mengeFormatter) : base(parameters)
        {
            // The formatter is used only inside the constructor, so it is checked here but not
            // stored.
            if (mengeFormatter == null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            Model = platz;

            Name = platz.Name;
            InvGezaehlt = platz.InvGezaehlt;

            string istMenge = mengeFormatter.FormatMenge(platz.IstMenge);
            string sollMenge = mengeFormatter.FormatMenge(platz.SollMenge);
            // The actual quantity is passed first and the target quantity second to the localized
            // text.
            DetailText = LocalizationProvider.Localize("Inventur_SelectLagerPlatz_Platz_Detail", istMenge, sollMenge);
        }

        public string Name { get; }

        public string DetailText { get; }

        public bool InvGezaehlt { get; }

        public WarenLagerPlatzInventur Platz { get; set; }
    }
}
