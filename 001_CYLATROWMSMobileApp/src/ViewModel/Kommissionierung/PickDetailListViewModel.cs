/*
 * Lists the details of one pick position as name and value rows loaded by a service request.
 * Setting PickDaten copies the pick list, article and place keys into the request and reloads it.
 * CreateItems turns the request's result into rows: orders first, then article details. The same
 * request is also handed to the base list view model in the constructor.
 */
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests;
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PickDetailListViewModel : ServiceObjectRequestListViewModel<PickDetails, PickDetailItemViewModel>
    {
        private readonly IGetPickDetailsServiceRequest getPickDetailsServiceRequest;

        private PickDaten pickDaten;

        public PickDetailListViewModel(IBaseViewModelParams parameters, IGetPickDetailsServiceRequest getPickDetailsServiceRequest) : base(parameters, getPickDetailsServiceRequest)
        {
            this.getPickDetailsServiceRequest = getPickDetailsServiceRequest ?? throw new ArgumentNullException(nameof(getPickDetailsServiceRequest));
        }

        public PickDaten PickDaten
        {
            get => pickDaten;
            set
            {
                // The value is stored before the request is updated, because
                // UpdateRequestWithPickDaten reads it back through the property.
                pickDaten = value;
                UpdateRequestWithPickDaten();
            }
        }

        protected override List<PickDetailItemViewModel> CreateItems()
        {
            List<PickDetailItemViewModel> items = new List<PickDetailItemViewModel>();

            // Reads the request's current result. With no result yet the list stays empty, and a
            // missing orders or details collection is simply skipped.
            PickDetails details = getPickDetailsServiceRequest.Result;

            if (details == null)
            {
                return items;
            }

            if (details.Bestellungen != null)
            {
                foreach (PickBestellung bestellung in details.Bestellungen)
                {
                    items.Add(CreateViewModelForBestellung(bestellung));
                }
            }

            if (details.ArtikelDetails != null)
            {
                foreach (Model.Artikel.ArtikelDetail artikelDetail in details.ArtikelDetails)
                {
                    items.Add(CreateViewModelForArtikelDetails(artikelDetail));
                }
            }

            return items;
        }

        private PickDetailItemViewModel CreateViewModelForArtikelDetails(Model.Artikel.ArtikelDetail artikelDetail)
        {
            PickDetailItemViewModel viewModel = CreateViewModel<PickDetailItemViewModel>();

            viewModel.Name = artikelDetail.CustomName;
            viewModel.Value = artikelDetail.Value;

            return viewModel;
        }

        /// <summary>
        /// Builds the value from the order number and either the company or, when there is no
        /// company, the given name and name. For order 1001: company C gives "1001 - C"; given name
        /// V and name N give "1001 - V N"; only V gives "1001 - V" once the trailing space is
        /// trimmed; nothing at all gives just "1001".
        /// </summary>
        private PickDetailItemViewModel CreateViewModelForBestellung(PickBestellung bestellung)
        {
            PickDetailItemViewModel viewModel = CreateViewModel<PickDetailItemViewModel>();

            viewModel.Name = LocalizationProvider.Localize("Kommissionierung_PickDetails_Bestellung");

            string suffix = string.Empty;

            if (!string.IsNullOrWhiteSpace(bestellung.Firma))
            {
                suffix = bestellung.Firma;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(bestellung.Vorname))
                {
                    suffix = bestellung.Vorname + " ";
                }

                if (!string.IsNullOrWhiteSpace(bestellung.Name))
                {
                    suffix += bestellung.Name;
                }
            }

            suffix = suffix.Trim();

            if (!string.IsNullOrWhiteSpace(suffix))
            {
                suffix = " - " + suffix;
            }

            viewModel.Value = bestellung.BestellNr + suffix;

            return viewModel;
        }

        private void UpdateRequestWithPickDaten()
        {
            // Without a position the request keeps its previous keys and is not reloaded.
            if (PickDaten?.PicklistenPos == null)
            {
                return;
            }

            getPickDetailsServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            getPickDetailsServiceRequest.ArtikelId = PickDaten.PicklistenPos.Artikel.Key;
            getPickDetailsServiceRequest.PlatzId = PickDaten.PicklistenPos.WarenLagerPlatzKey;

            // Reset comes before Refresh, so the load starts over with the new keys.
            getPickDetailsServiceRequest.Reset();
            getPickDetailsServiceRequest.Refresh();
        }
    }
}
