using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using CYLATRO.WMS.MobileApp.Localization;
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    /// <summary>
    /// View model definition for box platz view
    /// </summary>
    public class BoxPlatzViewModel : PageViewModel
    {
        #region constructors

        /// <summary>
        /// The info domain.
        /// </summary>
        private readonly IInfoDomain infoDomain;

        /// <summary>
        /// The box platz status formatter.
        /// </summary>
        private readonly IBoxPlatzStatusFormatter boxPlatzStatusFormatter;

        /// <summary>
        /// The Box Info Formatter.
        /// </summary>
        private readonly IBoxPlatzInfoFormatter boxPlatzInfoFormatter;

        /// <summary>
        /// The Mengen Formatter.
        /// </summary>
        private readonly IMengeFormatter mengeFormatter;

        /// <summary>
        /// Creates an instance of <see cref="BoxPlatzViewModel"/>
        /// </summary>
        public BoxPlatzViewModel(IPageViewModelParams parameters, IFindBoxById findBoxById, IInfoDomain infoDomain, IBoxPlatzStatusFormatter boxPlatzStatusFormatter, IBoxPlatzInfoFormatter boxPlatzInfoFormatter, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            // Every dependency is required; a null argument throws at construction rather than
            // later when the page appears.
            FindBoxById = findBoxById ?? throw new ArgumentNullException(nameof(findBoxById));
            this.infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            this.boxPlatzStatusFormatter = boxPlatzStatusFormatter ?? throw new ArgumentNullException(nameof(boxPlatzStatusFormatter));
            this.boxPlatzInfoFormatter = boxPlatzInfoFormatter ?? throw new ArgumentNullException(nameof(boxPlatzInfoFormatter));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            Title = LocalizationProvider.Localize("Info_BoxPlatz_Title");
            BoxTitel = LocalizationProvider.Localize("Info_BoxPlatz_Box_Title");
            LagerplatzTitel = LocalizationProvider.Localize("Info_BoxPlatz_Lagerplatz_Title");
            StatusTitel = LocalizationProvider.Localize("Info_BoxPlatz_Status_Title");
            BestellungTitel = LocalizationProvider.Localize("Info_BoxPlatz_Bestellung_Title");
            MengeAufWegTitel = LocalizationProvider.Localize("Info_BoxPlatz_MengeAufWeg_Title");
            MengeInBoxTitel = LocalizationProvider.Localize("Info_BoxPlatz_MengeInBox_Title");
            LastChangeTitel = LocalizationProvider.Localize("Info_BoxPlatz_LastChange_Title");
            AuftragsInfoTitel = LocalizationProvider.Localize("Info_BoxPlatz_AuftragsInfo_Title");
            // The article list creates its own request instance, typed as
            // IGetAllArtikelInBoxServiceRequest. FindArtikelInBox depends on that type.
            ArtikelListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInBoxServiceRequest>>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the identifier of the current box.
        /// </summary>
        public string Box
        {
            get => box;
            private set => Set(ref box, value);
        }

        /// <summary>
        /// Gets or sets the name of the current lagerplatz.
        /// </summary>
        public string Lagerplatz
        {
            get => lagerplatz;
            private set => Set(ref lagerplatz, value);
        }

        /// <summary>
        /// Gets or sets the info status.
        /// </summary>
        public string Status
        {
            get => status;
            private set => Set(ref status, value);
        }

        /// <summary>
        /// Gets or sets the current order of the box.
        /// </summary>
        public string Bestellung
        {
            get => bestellung;
            private set => Set(ref bestellung, value);
        }

        /// <summary>
        /// Gets or sets the current amount in the box.
        /// </summary>
        public string MengeInBox
        {
            get => mengeInBox;
            private set => Set(ref mengeInBox, value);
        }

        /// <summary>
        /// Gets or sets the current amount en route.
        /// </summary>
        public string MengeAufWeg
        {
            get => mengeAufWeg;
            private set => Set(ref mengeAufWeg, value);
        }

        /// <summary>
        /// Gets or sets the timestamp of last change.
        /// </summary>
        public string LastChange
        {
            get => lastChange;
            private set => Set(ref lastChange, value);
        }

        /// <summary>
        /// Gets or sets an info about the auftrag.
        /// </summary>
        public string AuftragsInfo
        {
            get => auftragsInfo;
            private set => Set(ref auftragsInfo, value);
        }

        /// <summary>
        /// Gets or sets the artikel view model
        /// </summary>
        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel> ArtikelListViewModel { get; set; }

        /// <summary>
        /// Gets the current title in box
        /// </summary>
        public string BoxTitel { get; }

        /// <summary>
        /// Gets the current title in lagerplatz
        /// </summary>
        public string LagerplatzTitel { get; }

        /// <summary>
        /// Gets the current title in status
        /// </summary>
        public string StatusTitel { get; }

        /// <summary>
        /// Gets the current title in bestellung
        /// </summary>
        public string BestellungTitel { get; }

        /// <summary>
        /// Gets the current title in menge in box
        /// </summary>
        public string MengeInBoxTitel { get; }

        /// <summary>
        /// Gets the current title in menge aufw weg
        /// </summary>
        public string MengeAufWegTitel { get; }

        /// <summary>
        /// Gets the current title in last change
        /// </summary>
        public string LastChangeTitel { get; }

        /// <summary>
        /// Gets the current title in AufttragsInfo
        /// </summary>
        public string AuftragsInfoTitel { get; }

        /// <summary>
        /// Gets or sets the current navigated box
        /// </summary>
        public BoxPlatz CurrentBox { get; set; }

        /// <summary>
        /// Gets the get info service request
        /// </summary>
        public IFindBoxById FindBoxById { get; }

        #endregion

        #region public methods

        /// <summary>
        /// Occurs when page is showing
        /// </summary>
        /// <param name="isPushed">Identifier if page is pushed in navigation page</param>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            FindBoxById.OnSucceeded += SetInfo;
            // Errors from the box info request go to the general exception handler, while errors
            // from the article list go through HandleOptionalListException.
            FindBoxById.OnThrewException += ExceptionHandler.HandleException;
            ArtikelListViewModel.OnSelectedItemChanged += ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;
            // Both requests are started on every appearance, so returning to the page reloads its
            // data. CurrentBox must be set before the page appears.
            FindArtikelInBox();
            FindBoxInfo();
        }

        /// <summary>
        /// Occurs when page is hiding
        /// </summary>
        /// <param name="isPopped">Identifier if page is popped of navigation page</param>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // Each handler attached in OnAppearing is detached here, so repeated appearances do
            // not stack duplicate handlers.
            FindBoxById.OnSucceeded -= SetInfo;
            FindBoxById.OnThrewException -= ExceptionHandler.HandleException;
            ArtikelListViewModel.OnSelectedItemChanged -= ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets the current box info
        /// </summary>
        private void SetInfo()
        {
            // Result is read without a null check, so this method relies on OnSucceeded being
            // raised only with a result present.
            var info = FindBoxById.Result;
            Box = info.BoxPlatzId;
            Lagerplatz = info.WarenlagerPlatz;
            MengeInBox = mengeFormatter.FormatMenge(info.IstMengeInBox);
            // The amount en route is the target minus the actual amount, for example 10 - 4 = 6.
            // If the box holds more than the target, the value is negative.
            MengeAufWeg = mengeFormatter.FormatMenge(info.SollMengeInBox - info.IstMengeInBox);
            Status = boxPlatzStatusFormatter.FormatEnum(info.Status);
            Bestellung = info.Bestellung;
            LastChange = DateTimeFormatter.ToShortDateTime(info.Zeitstempel);
            AuftragsInfo = boxPlatzInfoFormatter.FormatEnum(info.Info);
        }

        /// <summary>
        /// Gets the current artikel in the box
        /// </summary>
        private void FindArtikelInBox()
        {
            // The list is refreshed only when its request has the expected type; otherwise nothing
            // is loaded.
            if (ArtikelListViewModel.ServiceRequest is IGetAllArtikelInBoxServiceRequest allArtikelInBoxServiceRequest)
            {
                allArtikelInBoxServiceRequest.PlatzId = CurrentBox.Key;
                ArtikelListViewModel.Refresh();
            }
        }

        /// <summary>
        /// Gets the current info of the box
        /// </summary>
        private void FindBoxInfo()
        {
            FindBoxById.BoxId = CurrentBox.Key;
            FindBoxById.Refresh();
        }

        /// <summary>
        /// Navigates to the artikel detail view
        /// </summary>
        private void ArtikelListViewModelOnOnSelectedItemChanged(ArtikelInBoxPreviewModel obj)
        {
            if (obj != null)
            {
                infoDomain.OnArtikelSelected(obj.DefinedModel);
                // Resetting the selection lets the same article be chosen again later, because
                // that causes another selection change.
                ArtikelListViewModel.SelectedItem = null;
            }
        }

        #endregion
        #region private fields

        private string auftragsInfo;
        private string bestellung;
        private string lagerplatz;
        private string lastChange;
        private string mengeAufWeg;
        private string mengeInBox;
        private string status;
        private string box;

        #endregion
    }
}
