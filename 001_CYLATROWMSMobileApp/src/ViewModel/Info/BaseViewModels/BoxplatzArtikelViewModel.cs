/*
 * Builds the fixed title and quantity line for one BoxPlatzArtikel, all computed once in the
 * constructor from the box entry and the injected formatter.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class BoxPlatzArtikelViewModel : BaseViewModel
    {
        #region Constructors

        public BoxPlatzArtikelViewModel(IBaseViewModelParams parameters, BoxPlatzArtikel boxPlatzArtikel, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            if (mengeFormatter == null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            BoxPlatzArtikel = boxPlatzArtikel ?? throw new ArgumentNullException(nameof(boxPlatzArtikel));

            Model = boxPlatzArtikel;

            // An empty or null Bestellung picks the title text for the box alone; otherwise the
            // order is passed as a second argument.
            Title = string.IsNullOrEmpty(boxPlatzArtikel.Bestellung)
                    ? LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Title", boxPlatzArtikel.BoxPlatzId)
                    : LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mit_Bestellung_Title", boxPlatzArtikel.BoxPlatzId, boxPlatzArtikel.Bestellung);

            // Derived amounts are floored at 0, so a negative difference never shows. Example:
            // IstMengeInBox 10, IstMengeInBoxArtikel 4, SollMengeInBoxArtikel 6 and SollMengeInBox
            // 15 give istMenge 6, sollMengeArtikel 2 and sollMenge 15 - 10 - 2 = 3.
            var istMenge = Math.Max(boxPlatzArtikel.IstMengeInBox - boxPlatzArtikel.IstMengeInBoxArtikel, 0);
            var sollMengeArtikel = Math.Max(boxPlatzArtikel.SollMengeInBoxArtikel - boxPlatzArtikel.IstMengeInBoxArtikel, 0);
            var sollMenge = Math.Max(boxPlatzArtikel.SollMengeInBox - boxPlatzArtikel.IstMengeInBox - sollMengeArtikel, 0);

            // The four formatted amounts fill the text in this order: IstMengeInBoxArtikel,
            // istMenge, sollMengeArtikel, sollMenge.
            DetailText = LocalizationProvider.Localize("Info_Artikel_Boxplatz_Box_Mengen", mengeFormatter.FormatMenge(boxPlatzArtikel.IstMengeInBoxArtikel), mengeFormatter.FormatMenge(istMenge), mengeFormatter.FormatMenge(sollMengeArtikel), mengeFormatter.FormatMenge(sollMenge));
        }

        #endregion

        #region Properties

        public string Title { get; }

        public string DetailText { get; }

        public BoxPlatzArtikel BoxPlatzArtikel { get; }

        #endregion
    }
}
