/*
 * Binds the generic WarenBuchungArtikelViewModel to Artikel and
 * WarenBuchungArtikelInfoWithArtikelKey for stock-taking, adding no behaviour. The constructor
 * passes every dependency unchanged to the generic base.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class WarenBuchungArtikelViewModel :
        WarenBuchungArtikelViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public WarenBuchungArtikelViewModel(
            IBaseViewModelParams parameters,
            WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel,
            IImageProvider imageProvider,
            IMengeFormatter mengeFormatter)
            : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
        {
        }
    }
}
