/*
 * Runs the screen that first picks a source storage place and then takes articles from it. While
 * SammelUmlagerung has no QuellLagerPlatz, submitted text is handled by the base place lookup.
 * Once a source place is set, the text is first tried as an article through the embedded
 * ArtikelEingabe. An unknown article is retried as a place name, incomplete input opens the
 * ArtikelEingabe form, and a finished entry is passed to
 * SammelUmlagerung.ArtikelAufUmlagerungsplatzUmlagern. A list of the articles on the
 * UmlagerungsPlatz is reloaded on each appearing and after every successful relocation, and
 * whether it holds items decides if the Zielplatz and AnderesLager commands can run.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectQuellLagerPlatzViewModel : SelectLagerPlatzViewModel
    {
        /// <summary>
        /// Loads the articles on the UmlagerungsPlatz for ArtikelAufPlatzListViewModel; its PlatzId
        /// is set again on every appearing.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest;
        /// <summary>
        /// Keyword search for articles on the QuellLagerPlatz; the same instance is the lookup that
        /// ArtikelEingabe uses.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;

        public SelectQuellLagerPlatzViewModel(
            IPageViewModelParams parameters,
            ILagerPlatzMitBestandServiceRequest selectLagerPlatz,
            ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest) : base(parameters, selectLagerPlatz)
        {
            // All three dependencies are checked here, so a missing one fails at construction
            // rather than on first use.
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));
            this.getAllArtikelAufWarenLagerPlatzServiceRequest = getAllArtikelAufWarenLagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzServiceRequest));
            this.getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));

            // The article form searches by keyword and starts with editable controls; it stays
            // hidden until an article needs manual completion (see ShowArtikelEingabe).
            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>>();
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
            ArtikelEingabe.AreEditControlsEnabled = true;
            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            // Only the manual and locked quantity modes are offered on this screen.
            MengenEingabeViewModel.SetAvailableMengenModes(new[] { MengenEingabeMode.Manual, MengenEingabeMode.Locked });

            ArtikelAufPlatzListViewModel = CreateSubViewModel<ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>(getAllArtikelAufWarenLagerPlatzServiceRequest);

            // Zielplatz may only run while the place list holds at least one article; both
            // commands are re-checked whenever that list changes.
            ZielPlatzCommand = CreateCommand(
                Zielplatz,
                AreThereLoadedArtikelAufPlatz,
                nameof(ZielPlatzCommand));

            AnderesLagerCommand = CreateCommand(
                AnderesLager,
                CanAnderesLagerCommandBeExecuted,
                nameof(AnderesLagerCommand));

            IsZielplatzButtonVisible = true;

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Title");
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Submit_Button_Title");
            MengeTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Menge");
            // The list title includes the relocation place name, which is null when no
            // UmlagerungsPlatz is set yet.
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_ArtikelAufPlatz_Title", sammelUmlagerung.UmlagerungsPlatz?.Name);
            ZielplatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Zielplatz_Button_Title");
            AnderesLagerButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_AnderesLager_Button_Title");
        }

        public ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> ArtikelEingabe { get; }
        public MengenEingabeViewModel MengenEingabeViewModel { get; }
        public string MengeTitle { get; protected set; }

        private bool isLagerPlatzEingabeVisible;
        public bool IsLagerPlatzEingabeVisible
        {
            get => isLagerPlatzEingabeVisible;
            set => Set(ref isLagerPlatzEingabeVisible, value);
        }
        public ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen> ArtikelAufPlatzListViewModel { get; }

        private string instruction;
        public string Instruction
        {
            get => instruction;
            set => Set(ref instruction, value);
        }

        public string ZielplatzButtonText { get; }
        public RelayCommand ZielPlatzCommand { get; }
        public string AnderesLagerButtonText { get; }
        public RelayCommand AnderesLagerCommand { get; }
        private bool isAnderesLagerButtonVisible;
        public bool IsAnderesLagerButtonVisible
        {
            get => isAnderesLagerButtonVisible;
            protected set => Set(ref isAnderesLagerButtonVisible, value);
        }

        public bool IsZielplatzButtonVisible { get; set; }

        public ISammelUmlagerung SammelUmlagerung { get; }

        /// <summary>
        /// While the article form is visible, focus tracking is delegated to it; otherwise the base
        /// screen answers.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            if (ArtikelEingabe.IsVisible)
            {
                return ArtikelEingabe.GetCurrentFocusIdentifier();
            }

            return base.GetCurrentFocusIdentifier();
        }

        /// <summary>
        /// Returns true as soon as the visible article form takes focus; if the form is hidden or
        /// refuses, the base decides.
        /// </summary>
        public override bool SetFocusToDesiredIdentifier()
        {
            if (ArtikelEingabe.IsVisible &&
                ArtikelEingabe.SetFocusToDesiredIdentifier())
            {
                return true;
            }

            return base.SetFocusToDesiredIdentifier();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Texts and visibilities are recomputed on every appearing because they depend on
            // SammelUmlagerung state, such as QuellLagerPlatz, that can change between visits.
            UpdateInstruction();
            UpdateMengenEingabeVisibility();
            UpdateAnderesLagerButtonVisibility();

            // Each += here has a matching -= in OnDisappearing; without that, coming back to this
            // page would register the handlers again and run them twice per event.
            SammelUmlagerung.UmlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungSucceeded;
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled += ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted += ArtikelEingabe_OnDeleted;
            // Every visit starts with the place/article input shown and the article form hidden.
            HideArtikelEingabe();

            // A missing place yields PlatzId 0. The list request uses the relocation place, and
            // the keyword search uses the source place.
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = SammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = SammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException += HandleOptionalListException;
            ArtikelAufPlatzListViewModel.Items.CollectionChanged += ArtikelAufPlatz_Items_Changed;
            // The refresh comes after the CollectionChanged subscription, so the command states
            // follow the items it loads.
            ArtikelAufPlatzListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            SammelUmlagerung.UmlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungSucceeded;
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled -= ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted -= ArtikelEingabe_OnDeleted;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException -= HandleOptionalListException;
            ArtikelAufPlatzListViewModel.Items.CollectionChanged -= ArtikelAufPlatz_Items_Changed;
        }

        /// <summary>
        /// Without a source place, the input is treated by the base as a place. Otherwise it is
        /// tried as an article, and the background handlers react if that attempt fails.
        /// </summary>
        protected override void SubmitArtikelOrLagerPlatz()
        {
            if (SammelUmlagerung.QuellLagerPlatz == null)
            {
                base.SubmitArtikelOrLagerPlatz();
                return;
            }

            // Removing before adding keeps exactly one subscription per handler, even if an
            // earlier attempt left them attached.
            RemoveBackgroundArtikelEingabeEvents();
            AddBackgroundArtikelEingabeEvents();

            ArtikelEingabe.ArtikelNummer = ArtikelOrLagerPlatz;
            ArtikelEingabe.Menge = MengenEingabeViewModel.Menge;
            // The outcome arrives through ArtikelEingabe_OnFinished or one of the background
            // handlers.
            ArtikelEingabe.SubmitArtikelCommand.ExecuteIfCan();
        }

        /// <summary>
        /// The resolved place becomes the source place, so later submits are tried as articles.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            SammelUmlagerung.QuellLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        /// <summary>
        /// The exception type is compared exactly, so a subclass of NotFoundException goes to the
        /// general handler instead of the localized message.
        /// </summary>
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                string text = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
                return;
            }

            ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// Either right is enough; a user holding only SammelUmlagerungLagerStrecke still sees the
        /// button. The method is virtual, so a subclass can replace this rule.
        /// </summary>
        protected virtual void UpdateAnderesLagerButtonVisibility()
        {
            IUserState userState = UserStateViewModel.UserState;

            IsAnderesLagerButtonVisible = userState.HasRight(MobileRechtKey.SammelUmlagerungLagerDirekt) ||
                                          userState.HasRight(MobileRechtKey.SammelUmlagerungLagerStrecke);
        }

        /// <summary>
        /// Once a source place is chosen, the instruction names it; before that, the empty-state
        /// text is shown.
        /// </summary>
        protected void UpdateInstruction()
        {
            if (SammelUmlagerung.QuellLagerPlatz != null)
            {
                Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Selected_Instruction", SammelUmlagerung.QuellLagerPlatz.Name);
            }
            else
            {
                Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Empty_Instruction");
            }
        }

        /// <summary>
        /// Reloading the list fires CollectionChanged when Items change, which re-evaluates both
        /// commands.
        /// </summary>
        private void OnUmlagerungSucceeded()
        {
            ArtikelAufPlatzListViewModel.Refresh();
        }

        private void Zielplatz()
        {
            SammelUmlagerung?.ZielplatzRequested();
        }


        private void AnderesLager()
        {
            SammelUmlagerung?.AnderesLagerRequested();
        }

        /// <summary>
        /// The quantity input is offered only after a source place has been chosen.
        /// </summary>
        private void UpdateMengenEingabeVisibility()
        {
            MengenEingabeViewModel.IsMengenEingabeVisible = SammelUmlagerung.QuellLagerPlatz != null;
        }

        /// <summary>
        /// Swaps the place input for the article form and moves focus into the form.
        /// </summary>
        private void ShowArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = true;
            IsLagerPlatzEingabeVisible = false;

            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Restores the place input, passes 1 to the quantity selection handler, and moves focus
        /// back.
        /// </summary>
        private void HideArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = false;
            IsLagerPlatzEingabeVisible = true;
            MengenEingabeViewModel.HandleMengenSelection(1);

            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// These three handlers act once per submit. Each removes all three before doing anything,
        /// so only the result of the current attempt is handled.
        /// </summary>
        private void AddBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException += ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz += ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        private void RemoveBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException -= ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz -= ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        private void ArtikelEingabe_OnDeleted(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            HideArtikelEingabe();
        }

        private void ArtikelEingabe_OnCancelled()
        {
            HideArtikelEingabe();
        }

        /// <summary>
        /// The booking article is passed to SammelUmlagerung before the form is hidden and
        /// ArtikelEingabe.Reset runs.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz = string.Empty;

            SammelUmlagerung.ArtikelAufUmlagerungsplatzUmlagern(buchungArtikel);
            HideArtikelEingabe();

            ArtikelEingabe.Reset();
        }

        /// <summary>
        /// The article was found but the input is incomplete, so the text is cleared and the form
        /// is opened for the user to finish the entry.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput(Model.Artikel.Artikel artikel)
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz = string.Empty;
            ShowArtikelEingabe();
        }

        /// <summary>
        /// For a missing licence, only the input is cleared and the form stays hidden.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToMissingLizenz()
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz = string.Empty;
        }

        /// <summary>
        /// With no matching article, the same text is retried as a place name. The input is not
        /// cleared; success goes to LagerPlatz_OnSucceeded and failure to
        /// LagerPlatz_OnThrewException.
        /// </summary>
        private void ArtikelEingabe_Background_OnNotFoundException()
        {
            RemoveBackgroundArtikelEingabeEvents();

            LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
            LagerPlatzServiceRequest.Refresh();
        }

        private void ArtikelAufPlatz_Items_Changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            ZielPlatzCommand.OnCanExecuteChanged();
            AnderesLagerCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// False for an empty list, which keeps the Zielplatz command disabled.
        /// </summary>
        private bool AreThereLoadedArtikelAufPlatz()
        {
            return ArtikelAufPlatzListViewModel.Items.Any();
        }

        /// <summary>
        /// Requires the right, through the button's visibility, and at least one loaded article.
        /// For example, a visible button with an empty list stays disabled.
        /// </summary>
        private bool CanAnderesLagerCommandBeExecuted()
        {
            return IsAnderesLagerButtonVisible &&
                   AreThereLoadedArtikelAufPlatz();
        }
    }
}
