/*
 * Fixes the generic booking-article view model to Artikel and WarenBuchungArtikelInfoEinlagerung
 * for the free goods receipt. It passes every constructor argument unchanged to the base class and
 * adds no members, so it can be created by a plain, non-generic type name.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
	public class WarenBuchungArtikelViewModel : WarenBuchungArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        public WarenBuchungArtikelViewModel(
            IBaseViewModelParams parameters,
            WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoEinlagerung> buchungArtikel,
            IImageProvider imageProvider,
            IMengeFormatter mengeFormatter) : base(parameters, buchungArtikel, imageProvider, mengeFormatter) { }
    }
}
