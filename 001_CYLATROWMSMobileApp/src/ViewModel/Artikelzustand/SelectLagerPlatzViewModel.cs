/*
 * This is the storage-place step of the article-condition workflow, built on the generic place
 * selection with localized texts. A successful lookup is written to
 * IArtikelzustandDomain.LagerPlatz, which SelectArtikelViewModel uses to filter its searches. A
 * not-found error shows a localized message, and every other exception goes to the general
 * exception handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectLagerPlatzViewModel : Generic.SelectLagerPlatzViewModel
    {
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzMitBestandServiceRequest selectLagerPlatz, IArtikelzustandDomain artikelzustand) :
            base(parameters, (ILagerPlatzServiceRequest)selectLagerPlatz)
        {
            Artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));

            Title = LocalizationProvider.Localize("Artikelzustand_SelectLagerPlatz_Title");
            LagerPlatzTitle = LocalizationProvider.Localize("Artikelzustand_SelectLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("Artikelzustand_SelectLagerPlatz_Submit_Button_Title");
        }

        public IArtikelzustandDomain Artikelzustand { get; }

        protected override void LagerPlatz_OnSucceeded()
        {
            Artikelzustand.LagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // This is an exact type comparison, so a subclass of NotFoundException falls through
            // to the exception handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var text = LocalizationProvider.Localize("Artikelzustand_SelectLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);

                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
