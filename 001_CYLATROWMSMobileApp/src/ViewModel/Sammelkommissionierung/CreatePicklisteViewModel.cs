/*
 * Creates a pick list for batch picking by reusing the general pick list creation view model and
 * giving it the batch picking domain object and the template and create requests. The constructor
 * then sets batch-specific title and instruction texts and clears the order number on the template
 * request, so loading templates here is not tied to an order.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public class CreatePicklisteViewModel : Kommissionierung.CreatePicklisteViewModel
    {
        public CreatePicklisteViewModel(
            IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest)
            : base(parameters, sammelkommissionierung, getPicklistenVorlagenServiceRequest, createPicklisteServiceRequest)
        {
            // Kept again under its batch picking type, so bindings and callers can reach members
            // of ISammelkommissionierung that the base class does not expose.
            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));
            Title = LocalizationProvider.Localize("SammelKommissionierung_CreatePickliste_Title");
            Instruction = LocalizationProvider.Localize("SammelKommissionierung_CreatePickliste_Instruction");

            // Satz in den Pickvorlagen sollen die Sammelkommissionierung nicht triggern
            getPicklistenVorlagenServiceRequest.BestellNummer = null;
        }

        /// <summary>
        /// The same instance that was handed to the base constructor.
        /// </summary>
        public ISammelkommissionierung Sammelkommissionierung { get; }
    }
}
