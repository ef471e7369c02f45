/*
 * Lets the user pick the goods-receipt place that a put-away starts from. The base class lists
 * places through one request and looks single places up through the other. When a place is chosen,
 * OnPlatzSelected stores it as QuellLagerPlatz on the shared IEinlagerung.
 */
using System;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectWarenEingangsPlatzViewModel
        : SelectLagerPlatzFromListViewModel
    {
        public SelectWarenEingangsPlatzViewModel(
            IPageViewModelParams parameters,
            IGetAllWarenEingangsPlatzServiceRequest getAllWarenEingangsPlatzServiceRequest,
            IGetWarenEingangsPlatzServiceRequest lagerPlatzServiceRequest,
            IEinlagerung einlagerung)
            : base(parameters, getAllWarenEingangsPlatzServiceRequest, lagerPlatzServiceRequest)
        {
            Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));
            
            Title = LocalizationProvider.Localize("Einlagerung_SelectWarenEingangsPlatz_Title");
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectWarenEingangsPlatz_Instruction");
        }

        public IEinlagerung Einlagerung { get; }

        protected override void OnPlatzSelected(WarenLagerPlatzWithMenge platz)
        {
            // Later steps read this value. The article selection uses its Key as the PlatzId for
            // its requests, and its Name appears in later titles and instructions.
            Einlagerung.QuellLagerPlatz = platz;
        }
    }
}
