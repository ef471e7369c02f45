/*
 * Turns one WarenLagerPlatzArtikel into a fixed title and a detail line, computed once in the
 * constructor with the injected formatters. Every argument is required, and the platz entry also
 * becomes the base Model.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class WarenLagerPlatzArtikelViewModel : BaseViewModel
    {
        #region Constructors

        public WarenLagerPlatzArtikelViewModel(IBaseViewModelParams parameters, WarenLagerPlatzArtikel warenLagerPlatzArtikel, IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter, IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            // All three formatters are checked before any assignment, so a missing one fails
            // construction before Model or the texts are set.
            if (warenLagerPlatzStatusFormatter == null)
            {
                throw new ArgumentNullException(nameof(warenLagerPlatzStatusFormatter));
            }

            if (warenLagerPlatzTypFormatter == null)
            {
                throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));
            }

            if (mengeFormatter == null)
            {
                throw new ArgumentNullException(nameof(mengeFormatter));
            }

            WarenLagerPlatzArtikel = warenLagerPlatzArtikel ?? throw new ArgumentNullException(nameof(warenLagerPlatzArtikel));

            Model = warenLagerPlatzArtikel;

            string menge = mengeFormatter.FormatMenge(warenLagerPlatzArtikel.MengeAktuell);

            // The formatted current amount and the article Name fill the localized title, in that
            // order.
            Title = LocalizationProvider.Localize("Info_Artikel_Lagerplatz_Platz_Menge_Title", menge, warenLagerPlatzArtikel.Name);


            string status = warenLagerPlatzStatusFormatter.FormatEnum(warenLagerPlatzArtikel.Status);
            string typ = warenLagerPlatzTypFormatter.FormatEnum(warenLagerPlatzArtikel.Typ);

            // Type comes before status: a type text T and a status text S give "T - S". The joined
            // string is not localized as a whole.
            DetailText = string.Format("{0} - {1}", typ, status);

        }

        #endregion

        #region Properties

        public string Title { get; }

        public string DetailText { get; }

        public WarenLagerPlatzArtikel WarenLagerPlatzArtikel { get; }

        #endregion
    }
}
