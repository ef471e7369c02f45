using System;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests;
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    /// <summary>
    /// View model definition for lagerplatz view
    /// </summary>
    public class LagerPlatzViewModel : PageViewModel
    {
        #region constructors

        /// <summary>
        /// The info domain.
        /// </summary>
        private readonly IInfoDomain infoDomain;

        /// <summary>
        /// The warenlagerplatz status formatter.
        /// </summary>
        private readonly IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter;

        /// <summary>
        /// The warelagerplatz typ formatter.
        /// </summary>
        private readonly IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter;

        /// <summary>
        /// Creates an instance of <see cref="LagerPlatzViewModel"/>
        /// </summary>
        public LagerPlatzViewModel(IPageViewModelParams parameters, IGetLagerPlatzById getLagerPlatzById, IInfoDomain infoDomain, IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter, IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter, IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(parameters)
        {
            GetLagerPlatzById = getLagerPlatzById ?? throw new ArgumentNullException(nameof(getLagerPlatzById));
            this.infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            this.warenLagerPlatzStatusFormatter = warenLagerPlatzStatusFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzStatusFormatter));
            this.warenLagerPlatzTypFormatter = warenLagerPlatzTypFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));
            // This request is passed to the list sub-view model instead of being stored on this
            // view model, but it is still required to be non-null.
            if (getAllArtikelAufWarenLagerPlatzServiceRequest == null)
            {
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzServiceRequest));
            }
            Title = LocalizationProvider.Localize("Info_LagerPlatz_Title");
            NameTitel = LocalizationProvider.Localize("Info_LagerPlatz_Name_Title");
            KommentarTitel = LocalizationProvider.Localize("Info_LagerPlatz_Kommentar_Title");
            StatusTitel = LocalizationProvider.Localize("Info_LagerPlatz_Status_Title");
            TypTitel = LocalizationProvider.Localize("Info_LagerPlatz_Typ_Title");
            LastInventurTitel = LocalizationProvider.Localize("Info_LagerPlatz_LastInventur_Title");
            GewichtMaxTitel = LocalizationProvider.Localize("Info_LagerPlatz_GewichtMax_Title");
            // The list uses the injected request, so FindArtikelAufLagerplatz's type check
            // succeeds whenever that instance implements
            // IGetAllArtikelAufWarenLagerPlatzServiceRequest.
            ArtikelListViewModel = CreateSubViewModel<ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>(getAllArtikelAufWarenLagerPlatzServiceRequest);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the name of the lagerplatz
        /// </summary>
        public string Name
        {
            get => name;
            private set => Set(ref name, value);
        }

        /// <summary>
        /// Gets or sets the kommentar of the lagerplatz
        /// </summary>
        public string Kommentar
        {
            get => kommentar;
            private set => Set(ref kommentar, value);
        }
        
        /// <summary>
        /// Gets or sets the status of the lagerplatz
        /// </summary>
        public string Status
        {
            get => status;
            private set => Set(ref status, value);
        }

        /// <summary>
        /// Gets or sets the typ of the lagerplatz
        /// </summary>
        public string Typ
        {
            get => typ;
            private set => Set(ref typ, value);
        }

        /// <summary>
        /// Gets or sets the last inventur of the lagerplatz
        /// </summary>
        public string LastInventur
        {
            get => lastInventur;
            private set => Set(ref lastInventur, value);
        }

        /// <summary>
        /// Gets or sets the current gewicht max
        /// </summary>
        public double GewichtMax
        {
            get => gewichtMax;
            private set => Set(ref gewichtMax, value);
        }

        /// <summary>
        /// Gets or sets the artikel view model
        /// </summary>
        public ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen> ArtikelListViewModel { get; set; }

        /// <summary>
        /// Gets the current title in name
        /// </summary>
        public string NameTitel { get; }

        /// <summary>
        /// Gets the current title in kommentar
        /// </summary>
        public string KommentarTitel { get; }

        /// <summary>
        /// Gets the current title in Status
        /// </summary>
        public string StatusTitel { get; }

        /// <summary>
        /// Gets the current title in typ
        /// </summary>
        public string TypTitel { get; }

        /// <summary>
        /// Gets the current title in gewichtMax
        /// </summary>
        public string GewichtMaxTitel { get; }

        /// <summary>
        /// Gets the current title in lastInventur
        /// </summary>
        public string LastInventurTitel { get; }

        /// <summary>
        /// Gets or sets the current navigated lagerplatz
        /// </summary>
        public WarenLagerPlatz CurrentLagerPlatz { get; set; }

        /// <summary>
        /// Gets the get info service request
        /// </summary>
        public IGetLagerPlatzById GetLagerPlatzById { get; }

        #endregion

        #region public methods

        /// <summary>
        /// Occurs when page is showing
        /// </summary>
        /// <param name="isPushed">Identifier if page is pushed in navigation page</param>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            GetLagerPlatzById.OnSucceeded += SetInfo;
            // Lagerplatz info errors go to the general handler, while article list errors go
            // through HandleOptionalListException.
            GetLagerPlatzById.OnThrewException += ExceptionHandler.HandleException;
            ArtikelListViewModel.OnSelectedItemChanged += ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;
            // Both loads restart on every appearance, and CurrentLagerPlatz must be set first
            // because its Key is read without a null check.
            FindArtikelAufLagerplatz();
            FindLagerplatzInfo();
        }

        /// <summary>
        /// Occurs when page is hiding
        /// </summary>
        /// <param name="isPopped">Identifier if page is popped of navigation page</param>
        protected override void OnDisappearing(bool isPopped)
        {
            // Detaches exactly the handlers attached in OnAppearing, so repeated show and hide
            // cycles do not register a handler twice.
            base.OnDisappearing(isPopped);
            GetLagerPlatzById.OnSucceeded -= SetInfo;
            GetLagerPlatzById.OnThrewException -= ExceptionHandler.HandleException;
            ArtikelListViewModel.OnSelectedItemChanged -= ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets the current lagerplatz info
        /// </summary>
        private void SetInfo()
        {
            // Reads Result without a null check, relying on OnSucceeded being raised only with a
            // result.
            var info = GetLagerPlatzById.Result;
            Name = info.Name;
            GewichtMax = info.GewichtMax;
            Kommentar = info.Kommentar;
            Typ = warenLagerPlatzTypFormatter.FormatEnum(info.Typ);
            Status = warenLagerPlatzStatusFormatter.FormatEnum(info.Status);
            // The last inventory date is converted to a short date-time string for display.
            LastInventur = DateTimeFormatter.ToShortDateTime(info.WmsInventurDatum);
        }

        /// <summary>
        /// Gets the current artikel on the lagerplatz
        /// </summary>
        private void FindArtikelAufLagerplatz()
        {
            if (ArtikelListViewModel.ServiceRequest is IGetAllArtikelAufWarenLagerPlatzServiceRequest allArtikelAufLagerplatzServiceRequest)
            {
                // The PlatzId is set before Refresh, so the list loads the articles for the
                // current lagerplatz.
                allArtikelAufLagerplatzServiceRequest.PlatzId = CurrentLagerPlatz.Key;
                ArtikelListViewModel.Refresh();
            }
        }

        /// <summary>
        /// Gets the current info of the lagerplatz
        /// </summary>
        private void FindLagerplatzInfo()
        {
            GetLagerPlatzById.LagerPlatzId = CurrentLagerPlatz.Key;
            GetLagerPlatzById.Refresh();
        }

        /// <summary>
        /// Navigates to the artikel detail view
        /// </summary>
        private void ArtikelListViewModelOnOnSelectedItemChanged(PreviewModel<ArtikelAufPlatzMitMhdChargen> artikelAufPlatzMitMhdChargeViewModel)
        {
            if (artikelAufPlatzMitMhdChargeViewModel != null)
            {
                infoDomain.OnArtikelSelected(artikelAufPlatzMitMhdChargeViewModel.DefinedModel);
                // Clearing the selection lets a later tap on the same article raise the change
                // again.
                ArtikelListViewModel.SelectedItem = null;
            }
        }

        #endregion
        #region private fields

        private double gewichtMax;
        private string typ;
        private string kommentar;
        private string lastInventur;
        private string status;
        private string name;

        #endregion
    }
}
