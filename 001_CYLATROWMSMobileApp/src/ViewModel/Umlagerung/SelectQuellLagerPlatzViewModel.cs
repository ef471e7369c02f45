/*
 * Handles the relocation step that chooses the source storage place. The base class runs the place
 * lookup through the injected request. On success, its result is stored as QuellLagerPlatz on the
 * shared relocation object, where the article-selection step later reads its key and name. A
 * NotFoundException is shown to the user as a localized error broadcast, and every other exception
 * goes to the general exception handler.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectQuellLagerPlatzViewModel : SelectLagerPlatzViewModel
    {
        #region Constructors and Destructors

        public SelectQuellLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzMitBestandServiceRequest selectLagerPlatz, IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung)
            : base(parameters, selectLagerPlatz)
        {
            this.Umlagerung = umlagerung ?? throw new ArgumentNullException(nameof(umlagerung));
            Title = LocalizationProvider.Localize("Umlagerung_SelectQuellLagerPlatz_Title");
            LagerPlatzTitle = LocalizationProvider.Localize("Umlagerung_SelectQuellLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("Umlagerung_SelectQuellLagerPlatz_Submit_Button_Title");
        }

        /// <summary>
        /// Takes the lookup result as it stands, with no further checks, once the base class
        /// reports success.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            this.Umlagerung.QuellLagerPlatz = this.LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(System.Exception e)
        {
            // This is an exact type comparison, so a subclass of NotFoundException is passed to
            // the general handler and does not get the "not found" message.
            if (e.GetType() == typeof(NotFoundException))
            {
                string args = LocalizationProvider.Localize("Umlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, args);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Relocation object that receives the chosen source place.
        /// </summary>
        public IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> Umlagerung { get; }

        #endregion
    }
}
