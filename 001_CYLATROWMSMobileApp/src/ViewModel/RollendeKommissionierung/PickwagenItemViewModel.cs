/*
 * Builds one list row for a picking cart, with the cart name as Text and a localized DetailText
 * holding the free, occupied and total box counts, all computed once in the constructor.
 */
using System;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class PickwagenItemViewModel : BaseViewModel
    {
        public PickwagenItemViewModel(IBaseViewModelParams parameters, Kommissionierwagen kommissionierwagen)
            : base(parameters)
        {
            Kommissionierwagen = kommissionierwagen ?? throw new ArgumentNullException(nameof(kommissionierwagen));
            Model = kommissionierwagen;
            Text = kommissionierwagen.Name;
            // Total is the sum of the two counts; example: 3 free and 5 occupied give 8, passed as
            // the third format argument.
            var AnzahlBoxen = kommissionierwagen.FreieBoxen + kommissionierwagen.BelegteBoxen;
            DetailText = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_PickwagenItem_Detail",
                                                       kommissionierwagen.FreieBoxen,
                                                       kommissionierwagen.BelegteBoxen,
                                                       AnzahlBoxen);
        }

        public Kommissionierwagen Kommissionierwagen { get; }

        public string Text { get; }

        public string DetailText { get; }
    }
}
