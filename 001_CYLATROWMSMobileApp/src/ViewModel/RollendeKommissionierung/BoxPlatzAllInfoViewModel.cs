/*
 * Turns one box-slot record into a list row. The constructor checks its inputs and builds Title
 * and DetailText once from the record. The mutable IsMarked flag is the only state the owning list
 * watches. The title takes one of two forms, depending on whether Bestellung is empty.
 */
using System;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxPlatzAllInfoViewModel : BaseViewModel
    {
        private bool isMarked;
        /// <summary>
        /// Throws ArgumentNullException for a null record or a null formatter. The texts are
        /// computed only here, so assigning BoxPlatz later does not update Title or DetailText.
        /// </summary>
        public BoxPlatzAllInfoViewModel(IBaseViewModelParams parameters, BoxPlatzAllInfo boxPlatz, IMengeFormatter mengeFormatter, IBoxPlatzStatusFormatter boxPlatzStatusFormatter)
            : base(parameters)
        {
            if (mengeFormatter is null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            if (boxPlatzStatusFormatter is null)
            {
                throw new ArgumentNullException(nameof(boxPlatzStatusFormatter));
            }
            
            BoxPlatz = boxPlatz ?? throw new ArgumentNullException(nameof(boxPlatz));
            Model = boxPlatz;

            // A null or empty Bestellung uses the title that shows only BoxPlatzId; otherwise the
            // second resource receives both BoxPlatzId and Bestellung.
            Title = string.IsNullOrEmpty(boxPlatz.Bestellung)
                        ? LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Title", boxPlatz.BoxPlatzId)
                        : LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Mit_Bestellung_Title", boxPlatz.BoxPlatzId, boxPlatz.Bestellung);
            // Both quantities go through the same formatter before they are put into the localized
            // quantity line.
            var istMenge = mengeFormatter.FormatMenge(boxPlatz.IstMengeInBox);
            var sollMenge = mengeFormatter.FormatMenge(boxPlatz.SollMengeInBox);
            var mengeText = LocalizationProvider.Localize("Kommissionierung_Boxen_Box_Mengen", istMenge, sollMenge);
            var boxPlatzStatus = boxPlatzStatusFormatter.FormatEnum(boxPlatz.Status);
            
            // DetailText is two lines: first the actual and target quantity text, then the
            // formatted status.
            DetailText = $"{mengeText}{Environment.NewLine}{boxPlatzStatus}";
        }

        public string Title { get; }

        public string DetailText { get; }

        /// <summary>
        /// The owning list reacts to changes of this property by name, so renaming it changes that
        /// list's counting.
        /// </summary>
        public bool IsMarked
        {
            get => isMarked;
            set => Set(ref isMarked, value);
        }

        public BoxPlatzAllInfo BoxPlatz { get; set; }
    }
}
