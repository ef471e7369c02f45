/*
 * Adapts the general picking pick-list creation page to the rolling picking flow. It sets its own
 * title and instruction. Before the base class creates a pick list, it writes the current cart's
 * key into the same create request that was handed to the base constructor.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class CreatePicklisteViewModel : Kommissionierung.CreatePicklisteViewModel
    {
        private readonly ICreatePicklisteServiceRequest createPicklisteServiceRequest;
        public CreatePicklisteViewModel(
            IPageViewModelParams parameters, 
            IRollendeKommissionierung rollendeKommissionierung, 
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest) 
            : base(parameters, rollendeKommissionierung, getPicklistenVorlagenServiceRequest, createPicklisteServiceRequest)
        {
            // Keeps its own reference to the request passed to the base class, so the cart id can
            // be set on that instance.
            this.createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));

            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));

            Title = LocalizationProvider.Localize("RollendeKommissionierung_CreatePickliste_Title");
            Instruction = LocalizationProvider.Localize("RollendeKommissionierung_CreatePickliste_Instruction");
        }

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// KommissionierwagenId is set before delegating, so the request already carries the cart
        /// key when the base method runs. RollendeKommissionierung.Kommissionierwagen must not be
        /// null at this point.
        /// </summary>
        protected override void CreatePickliste(int picklistenVorlageId)
        {
            createPicklisteServiceRequest.KommissionierwagenId = RollendeKommissionierung.Kommissionierwagen.Key;
            
            base.CreatePickliste(picklistenVorlageId);
        }
    }
}
