/*
 * Starts batch picking from a pick list ID, pick list number or order number typed in by the user.
 * SubmitIdOrNumber sends the input to the start request; if that fails with NotFoundException, the
 * same input is tried as an order number through the template request. One template leads straight
 * to pick list creation, while several are offered in an action sheet. A successful start or
 * creation writes the result into Sammelkommissionierung.PickDaten. OnAppearing resets that state
 * and subscribes the request handlers, OnDisappearing removes them, and the text showing the last
 * picked list is kept up to date from the domain object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public class SelectPicklisteViewModel : Kommissionierung.SelectPicklisteViewModel
    {
        private readonly IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest;
        private readonly ICreatePicklisteServiceRequest createPicklisteServiceRequest;
        /// <summary>
        /// Backing field for LatestPick, so Set can raise the change notification for the binding.
        /// </summary>
        private string latestPick;

        /// <summary>
        /// Constructor for SelectPicklisteViewModel
        /// </summary>
        public SelectPicklisteViewModel(
            IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IStartPicklisteServiceRequest startPicklisteServiceRequest,
            IGetPicklistenStatusOffenServiceRequest getPicklistenStatusOffenServiceRequest,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest
        ) : base(parameters, startPicklisteServiceRequest, getPicklistenStatusOffenServiceRequest)
        {
            this.getPicklistenVorlagenServiceRequest = getPicklistenVorlagenServiceRequest ?? throw new ArgumentNullException(nameof(getPicklistenVorlagenServiceRequest));
            this.createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));
            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));
            StartPicklisteServiceRequest = startPicklisteServiceRequest ??
                                           throw new ArgumentNullException(nameof(startPicklisteServiceRequest));
            Title = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Title");
            Instruction = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Instruction");
            IdOrNumberTitle = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_IdOrNumber");
            SubmitButtonText = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Submit_Button_Title");
            CreateButtonText = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Create_Button_Title");
            // The create button calls the domain object's own CreatePickliste, not the private
            // CreatePickliste of this class, which needs a template.
            CreatePicklisteCommand = CreateCommand(Sammelkommissionierung.CreatePickliste, nameof(CreatePicklisteCommand));
        }

        public string LatestPick
        {
            get { return latestPick; }
            set { Set(ref latestPick, value); }
        }

        public ISammelkommissionierung Sammelkommissionierung { get; }

        public IStartPicklisteServiceRequest StartPicklisteServiceRequest { get; set; }

        public string CreateButtonText { get; }

        public RelayCommand CreatePicklisteCommand { get;}

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Each time the page appears, the Wms2Light data is deleted and PickDaten cleared, so
            // a pick from earlier is not carried into the next start.
            Sammelkommissionierung.DeleteWms2Light();
            Sammelkommissionierung.PickDaten = null;
            Sammelkommissionierung.PropertyChanged += Sammelkommissionierung_PropertyChanged;
            // Every handler added here is removed in OnDisappearing, so request results arriving
            // while another page is shown do not reach this page.
            getPicklistenVorlagenServiceRequest.OnSucceeded += GetPicklistenVorlagenServiceRequestOnOnSucceeded;
            getPicklistenVorlagenServiceRequest.OnThrewException += GetPicklistenVorlagenServiceRequestOnOnThrewException;
            createPicklisteServiceRequest.OnSucceeded += CreatePickliste_OnSucceeded;
            createPicklisteServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            // Called once here so the text is shown right away, and not only after
            // LastPickedPicklistenKey changes.
            UpdateLatestPick();
        }

        

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            Sammelkommissionierung.PropertyChanged -= Sammelkommissionierung_PropertyChanged;
            getPicklistenVorlagenServiceRequest.OnSucceeded -= GetPicklistenVorlagenServiceRequestOnOnSucceeded;
            getPicklistenVorlagenServiceRequest.OnThrewException -= GetPicklistenVorlagenServiceRequestOnOnThrewException;
            createPicklisteServiceRequest.OnSucceeded -= CreatePickliste_OnSucceeded;
            createPicklisteServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            
        }

        /// <summary>
        /// The start request returned pick data, which becomes the current batch picking data.
        /// </summary>
        protected override void StartPickliste_OnSucceeded()
        {
            SetPickDaten(StartPicklisteServiceRequest.Result);
        }

        protected override void StartPickliste_OnThrewException(Exception exception)
        {
            // Falls wir eine ungültige PicklistenID oder Picklistennummer erhalten haben .. Versuchen wir ob es eine Bestellnummer ist ..
            if (exception.GetType() == typeof(NotFoundException))
            {
                // The input that failed as a pick list is kept as BestellNummer, which
                // GetPicklistenVorlagenServiceRequestOnOnSucceeded later compares with IdOrNumber.
                getPicklistenVorlagenServiceRequest.BestellNummer = IdOrNumber;
                getPicklistenVorlagenServiceRequest.Refresh();
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// The raw input is sent unchanged; whether it is an ID or a number is left to the request.
        /// </summary>
        protected override void SubmitIdOrNumber()
        {
            StartPicklisteServiceRequest.PicklisteOrBestellNr = IdOrNumber;
            StartPicklisteServiceRequest.Refresh();
        }

        private void SetPickDaten(PickDaten pickDaten)
        {
            Sammelkommissionierung.PickDaten = pickDaten;
        }

        private void GetPicklistenVorlagenServiceRequestOnOnThrewException(Exception exception)
        {
            // When no template exists for the order number either, the user sees an error text;
            // other failures go to ExceptionHandler.
            if (exception.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Vorlage_Not_Found"));
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        private void GetPicklistenVorlagenServiceRequestOnOnSucceeded()
        {
            var bestellNummer = getPicklistenVorlagenServiceRequest.BestellNummer;
            // Results are ignored when no order number was set or it no longer matches the input,
            // e.g. a request sent for "B1" whose answer arrives after the input was changed to
            // "B2".
            if (bestellNummer == null || bestellNummer != IdOrNumber)
            {
                return;
            }

            var vorlagen = getPicklistenVorlagenServiceRequest.ResultList;
            // With exactly one template the pick list is created without asking; any other count,
            // zero included, goes to the action sheet, which with zero templates holds only the
            // cancel button.
            if (vorlagen.Count == 1)
            {
                var vorlage = vorlagen.First();
                CreatePickliste(vorlage);
            }
            else
            {
                var buttons = new List<ActionSheetButton>();
                foreach (var vorlage in vorlagen)
                {
                    // Each foreach pass has its own vorlage variable, so every button creates the
                    // pick list for the template it is labelled with.
                    buttons.Add(new ActionSheetButton(vorlage.Name, () =>
                    {
                        CreatePickliste(vorlage);
                    }));
                }

                ActionSheetService.DisplayActionSheet(
                    LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Select_Vorlage"),
                    new ActionSheetButton(
                        LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Select_Vorlage_Cancel")),
                    null,
                    buttons.ToArray());
            }
        }

        private void CreatePickliste(PicklistenVorlage vorlage)
        {
            // The template Key and its AuftragKey both have to be set before Refresh, since the
            // create request reads them from its properties.
            createPicklisteServiceRequest.PicklistenVorlageId = vorlage.Key;
            createPicklisteServiceRequest.AuftragId = vorlage.AuftragKey;
            createPicklisteServiceRequest.Refresh();
        }
        

        private void Sammelkommissionierung_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of LastPickedPicklistenKey updates the text.
            if (e.PropertyName.Equals(nameof(ISammelkommissionierung.LastPickedPicklistenKey)))
            {
                UpdateLatestPick();
            }
        }

        private void UpdateLatestPick()
        {
            // When no key is set, LatestPick keeps its previous value and is not cleared.
            if (Sammelkommissionierung?.LastPickedPicklistenKey != null)
            {
                LatestPick = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Latest_Pick",
                    Sammelkommissionierung.LastPickedPicklistenKey.Value);
            }
        }

        /// <summary>
        /// The newly created pick list's data becomes the current batch picking data, the same way
        /// a started pick list is handled.
        /// </summary>
        private void CreatePickliste_OnSucceeded()
        {
            SetPickDaten(createPicklisteServiceRequest.Result);
        }
    }
}
