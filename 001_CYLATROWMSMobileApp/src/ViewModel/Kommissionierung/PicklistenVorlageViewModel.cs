/*
 * Shows one pick list template, with its name as the title and its number of reserved orders as
 * the quantity. It fetches that number through a count request started in the constructor.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Nachschub;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklistenVorlageViewModel : RefreshViewModel<PicklistenVorlage, IGetPicklistenVorlagenAnzahlServiceRequest>
    {
        public PicklistenVorlageViewModel(IBaseViewModelParams parameters, PicklistenVorlage picklistenVorlage, IServiceProvider serviceProvider) : base(parameters, serviceProvider, picklistenVorlage)
        {
            // The request is pointed at this template's key before the first refresh.
            AnzahlServiceRequest.PicklistenVorlageId = DefinedModel.Key;
            RefreshAnzahl();
        }

        protected override string GetDetails() => string.Empty;

        protected override string GetTitle() => DefinedModel.Name;

        protected override double GetMenge() => DefinedModel.AnzahlReservierterAuftraege;

        protected override void SetMengeFromServiceReqest(PicklistenVorlage result)
        {
            // A null result leaves the current count unchanged.
            if (result == null)
            {
                return;
            }
            DefinedModel.AnzahlReservierterAuftraege = result.AnzahlReservierterAuftraege;
        }

        protected override void AnzahlServiceRequest_OnSucceeded()
        {
            // A result is applied only while the request still carries this template's key, so a
            // count for another template is never written into this one.
            if (DefinedModel.Key != AnzahlServiceRequest.PicklistenVorlageId)
            {
                return;
            }
            base.AnzahlServiceRequest_OnSucceeded();
        }
    }
}
