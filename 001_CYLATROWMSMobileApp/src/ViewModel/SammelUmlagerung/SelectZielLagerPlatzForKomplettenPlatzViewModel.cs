/*
 * Chooses the target storage place when a whole relocation place is moved at once. It builds on a
 * place-selection screen that lists empty places and keeps no state of its own. The comment and
 * the resolved target place are written into the shared SammelUmlagerung. A lookup that finds no
 * place shows a localized error, and other exceptions go to the central handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectZielLagerPlatzForKomplettenPlatzViewModel : SelectLagerPlatzWithEmptyListViewModel
    {
        public SelectZielLagerPlatzForKomplettenPlatzViewModel(IPageViewModelParams parameters,
                                                               ISelectLagerPlatz selectLagerPlatz,
                                                               ISammelUmlagerung sammelUmlagerung) : base(
                                                                                                          parameters,
                                                                                                          selectLagerPlatz)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Title");
            // The instruction is built once, with the UmlagerungsPlatz set at construction; if
            // none is set, null is passed as the name.
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction", SammelUmlagerung.UmlagerungsPlatz?.Name);
            LagerPlatzTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Comment");
            SubmitButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LeerePlaetze");
        }

        public ISammelUmlagerung SammelUmlagerung { get; set; }

        protected override void SetComment(string value)
        {
            SammelUmlagerung.Comment = value;
        }

        /// <summary>
        /// Returns an empty string when SammelUmlagerung or its Comment is null.
        /// </summary>
        protected override string GetComment()
        {
            return SammelUmlagerung?.Comment ?? string.Empty;
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            SammelUmlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        /// <summary>
        /// The exception type is compared exactly, so subclasses of NotFoundException reach
        /// ExceptionHandler.
        /// </summary>
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                string text = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
