/*
 * Builds the list row for one inventory. Text names it by key and adds the comment when one is
 * present. DetailText puts the short creation date and the number of places still to count on two
 * lines.
 */
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class InventurItemViewModel : BaseViewModel
    {
        public InventurItemViewModel(IBaseViewModelParams parameters, Model.Inventur.Inventur inventur) : base(parameters)
        {
            Inventur = inventur ?? throw new ArgumentNullException(nameof(inventur));
            Model = inventur;

            // A null or empty comment selects the text variant without a comment, so nothing empty
            // is shown after the key.
            Text = string.IsNullOrEmpty(inventur.Kommentar) ? LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_Text_OhneKommentar", inventur.Key) : LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_Text_MitKommentar", inventur.Key, inventur.Kommentar);

            var createdOn = DateTimeFormatter.ToShortDate(inventur.AngelegtAm);

            var progress = LocalizationProvider.Localize("Inventur_SelectInventur_InventurItem_UngezaehltePlaetze", inventur.VerbliebenePlaetze);

            DetailText = $"{createdOn}\n{progress}";
        }

        public Model.Inventur.Inventur Inventur { get; }

        public string Text { get; }

        public string DetailText { get; }
    }
}
