/*
 * Target-place step when a put-away moves a whole source place. The base class offers the place
 * input and a list of empty places, and this class connects them to the shared IEinlagerung.
 * Comment text goes to and from Einlagerung.Comment, and a successful lookup sets ZielLagerPlatz.
 * A NotFoundException from the lookup shows a localized error message, while other exceptions go
 * to the exception handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectZielLagerPlatzForKomplettenPlatzViewModel
        : SelectLagerPlatzWithEmptyListViewModel
    {
        public SelectZielLagerPlatzForKomplettenPlatzViewModel(
            IPageViewModelParams parameters,
            ISelectLagerPlatz selectLagerPlatz,
            IEinlagerung einlagerung)
            : base(parameters, selectLagerPlatz)
        {
            Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));

            Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Title");
            // The source place's name is read once here, so it is null in the text when no source
            // place is set, and a later change is not reflected.
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction", Einlagerung.QuellLagerPlatz?.Name);
            LagerPlatzTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Comment");
            SubmitButtonText = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LeerePlaetze");
        }

        public IEinlagerung Einlagerung { get; set; }

        protected override void SetComment(string value)
        {
            Einlagerung.Comment = value;
        }

        protected override string GetComment()
        {
            // Gives an empty string in place of a null Einlagerung or comment, so the bound text
            // field always has a value.
            return Einlagerung?.Comment ?? string.Empty;
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            // Runs after the base class's lookup succeeds; the looked-up place becomes the target
            // of the whole-place move.
            Einlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // Exact type check: only a plain NotFoundException becomes a user message, and
            // anything else, including derived types, is sent to the handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                string MessageNotFound = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, MessageNotFound);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }
    }
}
