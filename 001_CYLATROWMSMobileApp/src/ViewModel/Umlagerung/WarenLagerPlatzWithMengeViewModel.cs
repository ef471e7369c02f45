/*
 * Wraps a storage place and its quantity for display in a list. Both texts are built once, from
 * the model and two formatters.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class WarenLagerPlatzWithMengeViewModel : BaseViewModel
    {
        public WarenLagerPlatzWithMengeViewModel(IBaseViewModelParams parameters,
            WarenLagerPlatzWithMenge platz,
            IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter,
            IMengeFormatter mengeFormatter) : base(parameters)
        {

            Platz = platz ?? throw new ArgumentNullException(nameof(platz));
            // The same place object also becomes the inherited Model.
            Model = platz;

            var maximaler_lagerPlatzBestand = mengeFormatter.FormatMenge(platz.MengeGesamt);
            // Text is the place name followed by its formatted total quantity in parentheses. Both
            // texts are fixed at construction, so a later change to Platz does not update them.
            Text = $"{platz.Name} ({maximaler_lagerPlatzBestand})";

            DetailText = warenLagerPlatzStatusFormatter.FormatEnum(platz.Status);
        }

        public string Text { get; }

        public string DetailText { get; }

        public WarenLagerPlatzWithMenge Platz { get; set; }
    }
}
