/*
 * Specialises storage-place selection for a free goods receipt. Texts are localized once in the
 * constructor, and article lookups are limited to the receipt's supplier each time the page
 * appears. The comment and the resolved storage place are written straight into the shared receipt
 * object rather than kept here. A storage place that cannot be found produces a localized error
 * broadcast, while other failures go to the general exception handler.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelListViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        private readonly IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest;

        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, 
                                         ISelectLagerPlatz selectLagerPlatz, 
                                         IFreierWareneingang wareneingang,
                                         IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest) : base(parameters, selectLagerPlatz, wareneingang)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            // Null dependencies fail at construction, so the handlers below need no checks for
            // them.
            this.findLieferantenArtikelServiceRequest = findLieferantenArtikelServiceRequest ?? throw new ArgumentNullException(nameof(findLieferantenArtikelServiceRequest));
            // Routes the article input's search through the supplier-restricted request.
            ArtikelEingabe.FindArtikelServiceRequest = this.findLieferantenArtikelServiceRequest;

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Title");
            Instruction = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Comment");
            MengeTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Menge");
            SubmitButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_BelegtePlaetze");
        }

        public IFreierWareneingang Wareneingang { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // A receipt without a supplier gives key 0.
            findLieferantenArtikelServiceRequest.LieferantKey = Wareneingang.Lieferant?.Key ?? 0;
        }

        protected override void SetComment(string value)
        {
            Wareneingang.Comment = value;
        }

        protected override string GetComment()
        {
            // A missing receipt or comment reads as an empty string, so this getter does not
            // return null.
            return Wareneingang?.Comment ?? string.Empty;
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            // Runs after the place request succeeds; its Result becomes the receipt's storage
            // place.
            Wareneingang.LagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // Exact type match: a subclass of NotFoundException falls through to the general
            // handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var message = LocalizationProvider.Localize("FreierWareneingang_SelectLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message, null);
                // Returns so the not-found case is not also passed to the general handler.
                return;
            }

            ExceptionHandler.HandleException(e);
        }

        protected override WarenBuchungArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoEinlagerung> warenBuchungArtikel)
        {
            // Each booked article row gets its own view model built from that article.
            return CreateViewModel<WarenBuchungArtikelViewModel>(warenBuchungArtikel);
        }
    }
}
