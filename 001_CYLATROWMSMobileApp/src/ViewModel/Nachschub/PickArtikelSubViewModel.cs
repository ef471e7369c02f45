/*
 * Drives the article-picking step of a replenishment run for the current article held by the
 * shared nachschub object. It shows the article's source place, barcode, number, name and the
 * picked/available quantity, and sets up an article-entry sub-view-model to accept the scan. When
 * an entry is finished, the entry is handed back to nachschub to be moved onto the transfer place.
 * UpdateArtikelDatenValues copies the current article into the display properties and the entry
 * rules. SetQuellWarenlagerplatz keeps nachschub.QuellLagerPlatz and the search request's PlatzId
 * aligned with that article's place. Finished entries are handled only between OnAppearing and
 * OnDisappearing, which add and remove the OnFinished subscription.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    /// <summary>
    /// The base is given WorkflowObjectId.Artikel, and GetCurrentObjekt supplies
    /// nachschub.CurrendArtikel as the object those workflows act on.
    /// </summary>
    public class PickArtikelSubViewModel : ExecuteWorkflowsPage, IPickArtikelViewModel
    {
        private readonly INachschub nachschub;
        private readonly IMengeFormatter mengeFormatter;
        private readonly IApplicationController applicationController;
        /// <summary>
        /// The same request instance is handed to ArtikelEingabe as its FindArtikelServiceRequest,
        /// and this class rewrites its PlatzId whenever the current article's place is applied.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest findArtikelByArtikelSpeicherServiceRequest;


        public PickArtikelSubViewModel(IPageViewModelParams parameters, INachschub nachschub, IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest findArtikelByArtikelSpeicherServiceRequest,
            IGetWorkflowsServiceRequest getWorkflowsServiceRequest) : base(
            parameters, getWorkflowsServiceRequest, WorkflowObjectId.Artikel)
        {
            this.nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this.findArtikelByArtikelSpeicherServiceRequest = findArtikelByArtikelSpeicherServiceRequest ??
                                                              throw new ArgumentNullException(
                                                                  nameof(findArtikelByArtikelSpeicherServiceRequest));

            // The entry sub-view-model is configured right after creation, before any article data
            // is pushed into it.
            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>>();
            ConfigureArtikelEingabe(ArtikelEingabe);

            MengenBestaetigung = CreateSubViewModel<MengenBestaetigungViewModel>();
            // Quantity confirmation is never shown on this page; IsMengeBestaetigungspflichtig is
            // likewise fixed to false below.
            MengenBestaetigung.IsVisible = false;

            ArtikelImageViewModel = CreateSubViewModel<ArtikelImageViewModel>();
            // The image view is the only entry in AdditionalInfoViews and gets its Artikel in
            // UpdateArtikelDatenValues.
            ArtikelImageViewModel.ShowArtikelImageAsDetail = true;
            AdditionalInfoViews = new ObservableRangeCollection<BaseViewModel>
            {
                ArtikelImageViewModel
            };

            //Texte
            EmptyButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Empty_Button_Title");
            SkipButtonTitle = LocalizationProvider.Localize("Nachschub_PickArtikel_Skip_Button_Title");
            OverviewButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Overview_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Boxen_Button_Title");
            Title = LocalizationProvider.Localize("Nachschub_SelectArtikel_Title");
            // This runs last in the construction sequence because it writes into ArtikelEingabe
            // and ArtikelImageViewModel, which must already exist; with no current article it
            // returns and leaves the display properties null.
            UpdateArtikelDatenValues();

            //Model
            IsMengeBestaetigungspflichtig = false;
            // The box and empty buttons stay hidden, so their titles are set but not shown by this
            // view model.
            IsBoxenButtonVisible = false;
            EmptyButtonVisible = false;

            //Command
            SkipCommand = CreateCommand(Skip, nameof(SkipCommand));
            OverviewCommand = CreateCommand(OverviewRequested, nameof(OverviewCommand));
            ArtikelInfoCommand = CreateCommand(ShowArtikelInformationen, nameof(ArtikelInfoCommand));
            LagerPlatzInfoCommand = CreateCommand(ShowLagerPlatzInformationen, nameof(LagerPlatzInfoCommand));
        }

        #region Eigeschaften

        public ObservableRangeCollection<BaseViewModel> AdditionalInfoViews { get; }
        public ArtikelImageViewModel ArtikelImageViewModel { get; set; }

        public ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> ArtikelEingabe { get; }

        public MengenBestaetigungViewModel MengenBestaetigung { get; protected set; }

        public string LagerPlatz { get; private set; }
        public string ArtikelBarcode { get; private set; }
        public string ArtikelNummer { get; private set; }
        public string ArtikelName { get; private set; }
        public string Menge { get; private set; }
        public bool IsMengeBestaetigungspflichtig { get; }
        public string EmptyButtonTitle { get; }
        public string SkipButtonTitle { get; }
        public string OverviewButtonTitle { get; }
        public string BoxenButtonTitle { get; }
        public bool IsBoxenButtonVisible { get; }
        public bool EmptyButtonVisible { get; set; }

        public RelayCommand EmptyCommand { get; }
        public RelayCommand SkipCommand { get; }
        public RelayCommand OverviewCommand { get; }
        public RelayCommand BoxenCommand { get; }
        public RelayCommand ArtikelInfoCommand { get; }
        public RelayCommand LagerPlatzInfoCommand { get; }

        public string ProgressText { get; private set; }

        /// <summary>
        /// Exposes ArtikelEingabe through the IArtikelEingabeViewModel contract required by
        /// IPickArtikelViewModel.
        /// </summary>
        public IArtikelEingabeViewModel ArtikelEingabeViewModel
        {
            get { return ArtikelEingabe; }
        }

        #endregion

        /// <summary>
        /// Public so the owner can refresh the page when nachschub moves to another article. It
        /// does nothing while CurrendArtikel is null.
        /// </summary>
        public void UpdateArtikelDatenValues()
        {
            var artikel = nachschub.CurrendArtikel;
            if (artikel == null)
            {
                return;
            }

            LagerPlatz = artikel.WarenlagerPlatzName;
            ArtikelBarcode = artikel.Barcode;
            ArtikelNummer = artikel.Nummer;
            ArtikelName = artikel.Name;

            ProgressText = LocalizationProvider.Localize("Nachschub_SelectArtikel_Progress_Text", nachschub.UmgelagerteMenge);
            // ArtikelEingabe is reset before the new article's quantity selection and MHD/charge
            // rules are applied to it.
            ArtikelEingabe.Reset();
            var exaktMenge = artikel.Menge;
            // Shows picked over available, e.g. Menge 5 and MengeAufLagerplatz 12 give "5/12" in
            // the formatter's number format.
            Menge = $"{mengeFormatter.FormatMenge(exaktMenge)}/{mengeFormatter.FormatMenge(artikel.MengeAufLagerplatz)}";

            ArtikelEingabe.MengenEingabeViewModel.HandleMengenSelection(exaktMenge, artikel.MengeAufLagerplatz);
            ArtikelEingabe.RequiresMhdInput = artikel.IsMhdArtikel;
            ArtikelEingabe.RequiresChargeInput = artikel.IsChargeArtikel;

            // The valid combinations are replaced only for MHD or charge articles; for other
            // articles this method leaves the property as it was.
            if (artikel.IsMhdArtikel || artikel.IsChargeArtikel)
            {
                // The as-cast yields null for any element that is not an
                // ArtikelAufWarenLagerPlatzItem, so such elements become null entries in the list.
                ArtikelEingabe.ValidMhdChargeCombinations = artikel.MhdChargen.Select(a => a as ArtikelAufWarenLagerPlatzItem).ToList();
            }

            ArtikelImageViewModel.Artikel = artikel;

            // Brings the source place and the search request's PlatzId in line with the article
            // just loaded.
            SetQuellWarenlagerplatz();

            // The display properties have plain private setters, so change notifications are
            // raised here in one batch after all values are set.
            OnPropertyChanged(nameof(LagerPlatz));
            OnPropertyChanged(nameof(ArtikelBarcode));
            OnPropertyChanged(nameof(ArtikelNummer));
            OnPropertyChanged(nameof(ArtikelName));
            OnPropertyChanged(nameof(Menge));
            OnPropertyChanged(nameof(ProgressText));
        }

        /// <summary>
        /// Does not reload the article data; it only re-applies the source place and refreshes the
        /// progress text.
        /// </summary>
        public override void Reset()
        {
            SetQuellWarenlagerplatz();
            UpdateProgress();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The subscription is removed again in OnDisappearing, so each appearance adds exactly
            // one handler.
            ArtikelEingabe.OnFinished += ArtikelEingabeOnOnFinished;
            // With no source place chosen yet, only the search PlatzId is set (0 when there is no
            // current article); QuellLagerPlatz stays null until SetQuellWarenlagerplatz runs.
            if (nachschub.QuellLagerPlatz == null)
            {
                findArtikelByArtikelSpeicherServiceRequest.PlatzId = nachschub.CurrendArtikel?.WarenLagerPlatzKey ?? 0;
                UpdateProgress();
            }
        }


        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ArtikelEingabe.OnFinished -= ArtikelEingabeOnOnFinished;
        }

        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            return nachschub.CurrendArtikel;
        }

        /// <summary>
        /// Scanner input goes straight to the entry sub-view-model, which decides what field it
        /// fills.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <summary>
        /// Both keys must be present, or the entry is ignored. A matching key moves the booked
        /// entry through nachschub. A different key only broadcasts an error, and the entry itself
        /// is not reset here.
        /// </summary>
        private void ArtikelEingabeOnOnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> warenBuchungArtikel)
        {
            var artikelKey = warenBuchungArtikel?.Artikel?.Key;
            var currentArtikelKey = nachschub.CurrendArtikel?.Key;
            if (!artikelKey.HasValue || !currentArtikelKey.HasValue)
            {
                return;
            }

            if (artikelKey == currentArtikelKey)
            {
                // Makes sure nachschub has a source place before the move is requested.
                if (nachschub.QuellLagerPlatz == null)
                {
                    SetQuellWarenlagerplatz();
                }

                nachschub.ArtikelAufUmlagerungsplatzUmlagern(warenBuchungArtikel);
            }
            else
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, "Falscher Artikel");
            }
        }

        private void ConfigureArtikelEingabe(ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> artikelEingabe)
        {
            // Manual, locked and list quantity input are allowed, and MinMenge 0 lets a zero
            // quantity through.
            artikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked, MengenEingabeMode.List);
            artikelEingabe.DoCheckForMhdLizenz = false;
            artikelEingabe.MengenEingabeViewModel.MinMenge = 0;
            // Keeps the MHD/charge combinations set in UpdateArtikelDatenValues when the scanned
            // article number changes.
            artikelEingabe.ResetValidMhdChargeCombinationsWhenArtikelNummerChanged = false;
            artikelEingabe.FindArtikelServiceRequest = findArtikelByArtikelSpeicherServiceRequest;
        }

        /// <summary>
        /// Advancing is left entirely to nachschub; this page reacts through
        /// UpdateArtikelDatenValues if that is called afterwards.
        /// </summary>
        private void Skip()
        {
            nachschub.NextArtikel();
        }

        /// <summary>
        /// Builds a fresh place object from the current article's key and name instead of using
        /// nachschub.QuellLagerPlatz.
        /// </summary>
        private void ShowLagerPlatzInformationen()
        {
            var artikel = nachschub.CurrendArtikel;
            var warenLagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz
            {
                Key = artikel.WarenLagerPlatzKey,
                Name = artikel.WarenlagerPlatzName
            };
            applicationController.ShowLagerPlatzInformationen(warenLagerPlatz);
        }

        private void ShowArtikelInformationen()
        {
            applicationController.ShowArtikelInformationen(nachschub.CurrendArtikel);
        }

        private void OverviewRequested()
        {
            nachschub.OverviewRequested();
        }

        /// <summary>
        /// QuellLagerPlatz is replaced only when its key differs from the article's place key, so
        /// an existing object for the same place is kept. For example, key 7 against article place
        /// 7 is left as is, while key 7 against place 9 is replaced. PlatzId is updated either way,
        /// and nothing happens without a current article.
        /// </summary>
        private void SetQuellWarenlagerplatz()
        {
            var artikel = nachschub.CurrendArtikel;
            if (artikel != null)
            {
                if (nachschub.QuellLagerPlatz?.Key != artikel.WarenLagerPlatzKey)
                {
                    nachschub.QuellLagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz
                    {
                        Key = artikel.WarenLagerPlatzKey,
                        Name = artikel.WarenlagerPlatzName
                    };
                }

                findArtikelByArtikelSpeicherServiceRequest.PlatzId = artikel.WarenLagerPlatzKey;
            }
        }

        /// <summary>
        /// Same text as built in UpdateArtikelDatenValues, but with its own change notification so
        /// it can run without reloading the article.
        /// </summary>
        private void UpdateProgress()
        {
            ProgressText = LocalizationProvider.Localize("Nachschub_SelectArtikel_Progress_Text", nachschub.UmgelagerteMenge);
            OnPropertyChanged(nameof(ProgressText));
        }
    }
}
