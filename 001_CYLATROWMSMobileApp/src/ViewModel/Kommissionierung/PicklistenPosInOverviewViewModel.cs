/*
 * Turns one overview position into a row. Text is the storage place name, and DetailText is the
 * formatted pick quantity followed by the article number. HasBeenPicked marks positions whose
 * status has reached the picked state.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklistenPosInOverviewViewModel : BaseViewModel
    {
        private readonly IMengeFormatter mengeFormatter;

        public PicklistenPosInOverviewViewModel(IBaseViewModelParams parameters, PicklistenPosInUebersicht picklistenPosInUebersicht, IMengeFormatter mengeFormatter) : base(parameters)
        {
            PicklistenPosInUebersicht = picklistenPosInUebersicht ?? throw new System.ArgumentNullException(nameof(picklistenPosInUebersicht));
            this.mengeFormatter = mengeFormatter ?? throw new System.ArgumentNullException(nameof(mengeFormatter));
            Model = picklistenPosInUebersicht;

            var posInUebersicht = PicklistenPosInUebersicht;

            Text = posInUebersicht.WarenLagerPlatzName;

            var menge = this.mengeFormatter.FormatMenge(posInUebersicht.PickMenge);

            // For a pick quantity formatted as 3 and article number A1, the text reads "3 x A1".
            DetailText = string.Format("{0} x {1}", menge, posInUebersicht.ArtikelNummer);

            // This relies on the enum order: Gepickt and every status declared after it count as
            // picked.
            HasBeenPicked = posInUebersicht.Status >= PicklistenPositionStatus.Gepickt;
        }

        public PicklistenPosInUebersicht PicklistenPosInUebersicht { get; }

        public string Text { get; }

        public string DetailText { get; }

        public bool HasBeenPicked { get; }
    }
}
