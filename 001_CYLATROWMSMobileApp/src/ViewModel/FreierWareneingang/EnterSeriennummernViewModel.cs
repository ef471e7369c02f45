/*
 * Adapts the shared serial-number entry screen to the free goods receipt. Every value the base
 * screen asks for is read from the article currently in process on the injected goods-receipt
 * object, and finishing entry is reported back to that object. When no article is in process, the
 * collection and the article come back null and the expected count comes back 0.
 */
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class EnterSeriennummernViewModel : CYLATRO.WMS.MobileApp.ViewModel.Components.EnterSeriennummernViewModel
    {
        public EnterSeriennummernViewModel(IPageViewModelParams parameters,
                                           IFreierWareneingang wareneingang, 
                                           IGetSeriennummernByArtikel getSeriennummernByArtikel) : base(parameters, getSeriennummernByArtikel)
        {
            // A null receipt is rejected at construction because every override below dereferences
            // it without a check.
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
        }

        public IFreierWareneingang Wareneingang { get; }

        protected override ObservableCollection<EnteredSeriennummer> GetSeriennummern() =>
            Wareneingang.ArtikelInProcess?.ArtikelInfo.Seriennummern;

        protected override int GetMengeSeriennummern()
        {
            // Returns 0 expected serial numbers when either the in-process article or its info is
            // missing; otherwise the quantity is cast to int.
            if (Wareneingang.ArtikelInProcess?.ArtikelInfo == null) return default;
            return (int)Wareneingang.ArtikelInProcess.ArtikelInfo.Menge;
        }

        protected override Artikel GetCurrendArtikel() =>
            Wareneingang.ArtikelInProcess?.Artikel;

        protected override void SeriennummernEntered()
        {
            Wareneingang.SeriennummernEntered();
        }
    }
}
