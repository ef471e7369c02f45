/*
 * Lets the user choose the relocation place from a list. The base lists and resolves places
 * through the two requests, and the chosen place is stored in the shared SammelUmlagerung as
 * UmlagerungsPlatz, which the source-place screen reads.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectUmlagerungsPlatzViewModel : SelectLagerPlatzFromListViewModel
    {
        public SelectUmlagerungsPlatzViewModel(
            IPageViewModelParams parameters,
            IGetAllUmlagerungsPlatzServiceRequest getAllUmlagerungsPlatzServiceRequest,
            IGetUmlagerungsPlatzServiceRequest lagerPlatzServiceRequest,
            ISammelUmlagerung sammelUmlagerung) : base(parameters, getAllUmlagerungsPlatzServiceRequest, lagerPlatzServiceRequest)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectUmlagerungsPlatz_Title");
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectUmlagerungsPlatz_Instruction");
        }

        public ISammelUmlagerung SammelUmlagerung { get; }

        /// <summary>
        /// Only the shared state is updated here; nothing else happens on selection in this class.
        /// </summary>
        protected override void OnPlatzSelected(WarenLagerPlatzWithMenge platz)
        {
            SammelUmlagerung.UmlagerungsPlatz = platz;
        }
    }
}
