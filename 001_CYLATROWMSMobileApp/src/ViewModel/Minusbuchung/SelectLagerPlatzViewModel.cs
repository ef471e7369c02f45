/*
 * Specializes the generic storage-place selection for minus bookings with localized title, label
 * and button text. When the place request succeeds, the found place is stored in the injected
 * minus booking. A not-found error is shown as a localized error message, and other errors go to
 * the general exception handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung
{
    public class SelectLagerPlatzViewModel : CYLATRO.WMS.MobileApp.ViewModel.Generic.SelectLagerPlatzViewModel
    {
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzMitBestandServiceRequest selectLagerPlatz, IMinusbuchung minusbuchung) : base(parameters, selectLagerPlatz)
        {
            Minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));

            Title = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Title");
            LagerPlatzTitle = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Submit_Button_Title");
        }
        
        public IMinusbuchung Minusbuchung { get; }

        protected override void LagerPlatz_OnSucceeded()
        {
            // SelectArtikelViewModel reads this place's key for its article queries when it is
            // constructed.
            Minusbuchung.LagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The exact type is compared, so subclasses of NotFoundException go to the general
            // handler instead of this message.
            if (e.GetType() == typeof(NotFoundException))
            {
                var errorMessage = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_LagerPlatzNotFound");
                // No navigation happens on this path, so the page stays open for another place to
                // be entered.
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }
    }
}
