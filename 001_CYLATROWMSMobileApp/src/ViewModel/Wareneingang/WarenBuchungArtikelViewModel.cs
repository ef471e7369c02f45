/*
 * Shows a goods-receipt article row whose quantity text compares the amount booked in this scan
 * with the amount still open on the order. Everything else comes from the generic base class.
 */
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class WarenBuchungArtikelViewModel : Generic.WarenBuchungArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
    {
        public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters, WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> buchungArtikel, IImageProvider imageProvider, IMengeFormatter mengeFormatter)
            : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
        {
        }

        /// <summary>
        /// The open amount is the ordered amount minus the delivered amount, floored at zero. For
        /// example, 10 ordered, 4 delivered and 3 scanned give "3/6", while 5 ordered and 7
        /// delivered give an open amount of 0. Both numbers pass through MengeFormatter.
        /// </summary>
        protected override string GetMengenAngabe()
        {
            var remaining = Math.Max(this.BuchungArtikel.Artikel.Menge - this.BuchungArtikel.Artikel.MengeGeliefert, 0);
            var mengeDescription = MengeFormatter.FormatMenge(remaining);
            var mengeThisScan = MengeFormatter.FormatMenge(this.BuchungArtikel.ArtikelInfo.Menge);
            return $"{mengeThisScan}/{mengeDescription}";
        }
    }
}
