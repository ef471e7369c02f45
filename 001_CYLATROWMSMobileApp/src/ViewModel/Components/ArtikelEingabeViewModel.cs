/*
 * Collects an article number, quantity, batch (Charge) and MHD date for a goods booking, resolves
 * the article and checks the input before raising OnFinished with a new WarenBuchungArtikel.
 * SubmitArtikel runs from the command or from Bluetooth input. It first checks for a "#" quantity
 * prefix. It then looks for the article in resolvedArtikel, then LoadedArtikelContainer, then the
 * asynchronous FindArtikelServiceRequest, whose results arrive through handlers attached in
 * OnAppearing. ContinueWithFoundArtikelList handles ambiguous results, ContinueWithFoundArtikel
 * applies the article's Faktor, and ContinueWithArtikel validates divisibility, licence, batch and
 * MHD in a fixed order. The quantity is held by a child MengenEingabeViewModel whose changes are
 * forwarded. An optional list of valid MHD/batch combinations drives a picker that prefills Charge
 * and Mhd and caps the quantity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Generic over the concrete article type and the booking-info type used in the
    /// WarenBuchungArtikel objects passed to OnFinished and OnDeleted.
    /// </summary>
    public class ArtikelEingabeViewModel<TArtikel, TArtikelInfo> : BaseViewModel, IArtikelEingabeViewModel where TArtikel : Artikel where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private readonly IDateTimeParser dateTimeParser;
        private readonly IMengeParser mengeParser;
        private readonly IUserState userState;

        private string artikelNummer;
        private string submitArtikelButtonText;
        private string charge;
        private bool isChargeVisible;
        private DateTime? mhd;
        private bool isMhdVisible;
        private bool areEditControlsVisible;
        private string mhdText;
        /// <summary>
        /// Raw combinations supplied by the host; its setter rebuilds the picker entries, picker
        /// visibility and title from it.
        /// </summary>
        private List<ArtikelAufWarenLagerPlatzItem> validMhdChargeCombinations;
        private bool isMhdChargeCombinationPickerVisible;
        /// <summary>
        /// Picker entries: a localized empty placeholder first, then one entry per combination, in
        /// list order.
        /// </summary>
        private List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>> validMhdChargeCombinationViewModels;
        private MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> selectedMhdChargeCombination;
        private double? geforderteMenge;
        private string mhdChargeCombinationTitle;
        private string artikelNummerPlaceholder;
        /// <summary>
        /// Article already resolved for the current input, so a repeated submit skips the lookup.
        /// It is cleared when ArtikelNummer changes and after a successful finish.
        /// </summary>
        private TArtikel resolvedArtikel;
        private bool areEditControlsEnabled;
        /// <summary>
        /// Article being edited; together with AreEditControlsEnabled it decides whether the edit
        /// controls are shown.
        /// </summary>
        private TArtikel editArtikel;
        private bool isCommentVisible;
        private string comment;
        private bool isArtikelNumberEntryEnabled;

        /// <summary>
        /// When true, a changed article number also drops the combinations, which hides the picker
        /// and removes the quantity cap.
        /// </summary>
        public bool ResetValidMhdChargeCombinationsWhenArtikelNummerChanged { get; set; } = true;

        public ArtikelEingabeViewModel(IBaseViewModelParams parameters, IDateTimeParser dateTimeParser, IMengeParser mengeParser, IUserState userState)
            : base(parameters)
        {
            // Every dependency is required; a null argument throws ArgumentNullException.
            this.dateTimeParser = dateTimeParser ?? throw new ArgumentNullException(nameof (dateTimeParser));
            this.mengeParser = mengeParser ?? throw new ArgumentNullException(nameof (mengeParser));
            this.userState = userState ?? throw new ArgumentNullException(nameof (userState));

            MengenEingabeViewModel = CreateViewModel<MengenEingabeViewModel>();
            // The handler forwards the child's Menge changes as this view model's Menge; Dispose
            // removes it again.
            MengenEingabeViewModel.PropertyChanged += MengenEingabeViewModel_PropertyChanged;

            // Reset restores RequiresChargeInput and RequiresMhdInput to true, but it leaves
            // DoCheckForMhdLizenz as the host set it.
            DoCheckForMhdLizenz = true;
            RequiresChargeInput = true;
            RequiresMhdInput = true;

            ArtikelNummerTitle = LocalizationProvider.Localize("ArtikelEingabe_Artikelnummer");
            CommentTitle = LocalizationProvider.Localize("ArtikelEingabe_Comment");
            ChargeTitle = LocalizationProvider.Localize("ArtikelEingabe_Charge");
            MhdTitle = LocalizationProvider.Localize("ArtikelEingabe_MHD");
            MengeTitle = LocalizationProvider.Localize("ArtikelEingabe_Menge");

            SubmitArtikelButtonText = LocalizationProvider.Localize("ArtikelEingabe_Submit_Artikelnummer_Button_Title");

            DeleteButtonText = LocalizationProvider.Localize("ArtikelEingabe_Delete_Button_Title");
            CancelButtonText = LocalizationProvider.Localize("ArtikelEingabe_Cancel_Button_Title");

            // Can-execute is re-evaluated whenever ArtikelNummer or Menge changes, so the button
            // state follows both inputs.
            SubmitArtikelCommand = CreateCommand(SubmitArtikel, IsSubmitArtikelButtonEnabled, nameof(SubmitArtikelCommand));
            DeleteCommand = CreateCommand(DeleteArtikel, nameof(DeleteCommand));
            CancelCommand = CreateCommand(Cancel, nameof(CancelCommand));

            // AreEditControlsVisible is still false here, so the article number entry starts
            // enabled.
            IsArtikelNumberEntryEnabled = !AreEditControlsVisible;
            DesiredFocusIdentifier = nameof(ArtikelNummer);
        }

        /// <summary>
        /// Receives null when Submit runs with a quantity of zero or less.
        /// </summary>
        public event Action<WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnFinished;
        public event Action OnCancelled;
        public event Action<WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnDeleted;
        public event Action OnNotFoundException;
        public event Action<TArtikel> OnStoppedDueToWrongOrMissingInput;
        public event Action OnStoppedDueToMissingLizenz;
        /// <summary>
        /// The callback lets the host pass the article the user picked back into
        /// ContinueWithFoundArtikel, which resumes the normal flow.
        /// </summary>
        public event Action<IEnumerable<Artikel>, Action<Artikel>> OnStoppedDueToNotDistinctArtikel;

        /// <summary>
        /// Optional; when null, Submit skips the local lookup and DeleteArtikel uses
        /// resolvedArtikel.
        /// </summary>
        public ILoadedArtikelContainer<TArtikel> LoadedArtikelContainer { get; set; }
        /// <summary>
        /// Optional asynchronous search used when the local lookup finds nothing; its events are
        /// attached only while the view is visible.
        /// </summary>
        public IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> FindArtikelServiceRequest { get; set; }

        public MengenEingabeViewModel MengenEingabeViewModel { get; }

        public string ArtikelNummer
        {
            get => this.artikelNummer;
            set
            {
                // The side effects run only when the text actually changes.
                if (this.Set(ref this.artikelNummer, value))
                {
                    // A new number must be resolved again rather than reusing the previous
                    // article.
                    this.resolvedArtikel = null;
                    this.SubmitArtikelCommand.OnCanExecuteChanged();
                    if (this.ResetValidMhdChargeCombinationsWhenArtikelNummerChanged)
                    {
                        // This assignment sets the picker visibility field first, so with the
                        // reset enabled the check below then sees the picker as hidden.
                        this.ValidMhdChargeCombinations = null;
                    }

                    // Values that the picker prefilled survive a number change while the picker
                    // stays visible; otherwise Charge and MHD are cleared and hidden.
                    if (!this.isMhdChargeCombinationPickerVisible)
                    {
                        this.Charge = String.Empty;
                        this.IsChargeVisible = false;
                        this.Mhd = null;
                        this.IsMhdVisible = false;
                    }
                }
            }
        }

        public bool AreEditControlsVisible
        {
            get => this.areEditControlsVisible;
            private set
            {
                Set(ref this.areEditControlsVisible, value);
                // The article number cannot be edited while an existing article is shown in edit
                // mode.
                IsArtikelNumberEntryEnabled = !value;
            }
        }

        public bool AreEditControlsEnabled
        {
            get => this.areEditControlsEnabled;
            set
            {
                if (Set(ref this.areEditControlsEnabled, value))
                    UpdateEditControlsVisibility();
            }
        }

        public string Comment
        {
            get => this.comment;
            set => this.Set(ref this.comment, value);
        }

        public bool IsCommentVisible
        {
            get => this.isCommentVisible;
            set => this.Set(ref this.isCommentVisible, value);
        }

        public string Charge
        {
            get => this.charge;
            set => this.Set(ref this.charge, value);
        }

        public bool IsChargeVisible
        {
            get => this.isChargeVisible;
            set => this.Set(ref this.isChargeVisible, value);
        }

        /// <summary>
        /// Showing the picker hides the free-text Charge and MHD fields. Hiding it does not show
        /// them again; ContinueWithArtikel shows them when needed.
        /// </summary>
        public bool IsMhdChargeCombinationPickerVisible
        {
            get => this.isMhdChargeCombinationPickerVisible;
            set
            {
                this.Set(ref this.isMhdChargeCombinationPickerVisible, value);
                if (value)
                {
                    this.IsChargeVisible = false;
                    this.IsMhdVisible = false;
                }
            }
        }

        public DateTime? Mhd
        {
            get => this.mhd;
            set
            {
                if (this.Set(ref this.mhd, value))
                {
                    // MhdText is what validation parses, so it is kept in step with Mhd. Setting
                    // MhdText directly changes Mhd only once ContinueWithArtikel parses it.
                    this.MhdText = this.mhd.HasValue ? DateTimeFormatter.ToShortDate(this.mhd.Value) : string.Empty;
                }
            }
        }
        public string MhdText
        {
            get => this.mhdText;
            set => Set(ref this.mhdText, value);
        }

        public string MhdPlaceholder { get; }

        public bool IsMhdVisible
        {
            get => this.isMhdVisible;
            set => this.Set(ref this.isMhdVisible, value);
        }

        public string MengeTitle { get; }

        public double Menge
        {
            // The value lives in the child view model; its change notification reaches this view
            // model through MengenEingabeViewModel_PropertyChanged.
            get => this.MengenEingabeViewModel.Menge;
            set
            {
                this.MengenEingabeViewModel.Menge = value;
                this.SubmitArtikelCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Upper bound for the quantity taken into account when a combination is selected.
        /// </summary>
        public double? GeforderteMenge
        {
            get => geforderteMenge;
            set => Set(ref geforderteMenge, value);
        }

        public string ArtikelNummerTitle { get; }

        public string ArtikelNummerPlaceholder
        {
            get => this.artikelNummerPlaceholder;
            set => this.Set(ref this.artikelNummerPlaceholder, value);
        }

        public string CommentTitle { get; }
        public string ChargeTitle { get; }
        public string MhdTitle { get; }

        public string SubmitArtikelButtonText
        {
            get => this.submitArtikelButtonText;
            set => Set(ref this.submitArtikelButtonText, value);
        }

        /// <summary>
        /// Wenn gesetzt, dann muss beim Submit die Mhd-Lizenz vorhanden sein,
        /// falls das Mhd-Feld überhaupt eine Eingabe erfordert.
        /// </summary>
        public bool DoCheckForMhdLizenz { get; set; }

        /// <summary>
        /// Wenn gesetzt, dann wird der Benutzer beim Submit nach dem MHD gefragt,
        /// falls ein Artikel als MhdArtikel gekennzeichnet ist.
        /// </summary>
        public bool RequiresMhdInput { get; set; }

        /// <summary>
        /// Wenn gesetzt, dann wird der Benutzer beim Submit nach der Charge gefragt,
        /// falls ein Artikel als ChargeArtikel gekennzeichnet ist.
        /// </summary>
        public bool RequiresChargeInput { get; set; }

        /// <summary>
        /// There is no equality check, so assigning the same list again still rebuilds the entries
        /// and resets the selection.
        /// </summary>
        public List<ArtikelAufWarenLagerPlatzItem> ValidMhdChargeCombinations
        {
            get => this.validMhdChargeCombinations;
            set
            {
                this.validMhdChargeCombinations = value;
                // This step builds the entries, which selects a default and prefills Charge, Mhd
                // and MaxMenge before visibility and title are updated.
                UpdateValidMhdChargeCombinationsViewModel();
                UpdateCombinationPickerVisibility();
                UpdateMhdChargeCombinationTitle();

                // Only null removes the quantity cap; an empty list leaves MaxMenge as it was.
                if (value == null)
                {
                    this.MengenEingabeViewModel.MaxMenge = null;
                }
            }
        }

        public List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>> ValidMhdChargeCombinationViewModels
        {
            get => this.validMhdChargeCombinationViewModels;
            private set
            {
                if (this.Set(ref this.validMhdChargeCombinationViewModels, value))
                {
                    // With exactly one real combination (placeholder plus one entry, Count 2),
                    // that combination is preselected. With more, the placeholder stays selected
                    // so the user has to choose. A null list selects null, which clears Charge and
                    // Mhd.
                    SetSelectedMhdChargeCombinationInternal(value?.Count == 2 ? value[1] : value?.FirstOrDefault());
                }
            }
        }

        public string MhdChargeCombinationTitle
        {
            get => this.mhdChargeCombinationTitle;
            set => this.Set(ref this.mhdChargeCombinationTitle, value);
        }

        public MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> SelectedMhdChargeCombination
        {
            get => this.selectedMhdChargeCombination;
            set
            {
                // A null value from the picker is ignored, so the current selection and its
                // prefilled values are kept.
                if (value != null)
                {
                    SetSelectedMhdChargeCombinationInternal(value);
                }
            }
        }

        public string CancelButtonText { get; }
        public string DeleteButtonText { get; }

        public RelayCommand SubmitArtikelCommand { get; }
        public RelayCommand DeleteCommand { get; }
        public RelayCommand CancelCommand { get; }

        public string SeriennummerFromEan128 { get; set; }

        public bool IsArtikelNumberEntryEnabled
        {
            get => this.isArtikelNumberEntryEnabled;
            set => Set(ref this.isArtikelNumberEntryEnabled, value);
        }

        /// <summary>
        /// Changing the edited article re-evaluates edit-control visibility.
        /// </summary>
        private TArtikel EditArtikel
        {
            get => this.editArtikel;
            set
            {
                if (Set(ref this.editArtikel, value))
                    UpdateEditControlsVisibility();
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // These subscriptions pair with the removals in OnDisappearing, so search results are
            // only processed while the view is visible.
            if (this.FindArtikelServiceRequest != null)
            {
                this.FindArtikelServiceRequest.OnSucceeded += ArtikelSearchServiceRequest_OnSucceeded;
                this.FindArtikelServiceRequest.OnThrewException += ArtikelSearchServiceRequest_OnThrewException;
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

            if (this.FindArtikelServiceRequest != null)
            {
                this.FindArtikelServiceRequest.OnSucceeded -= ArtikelSearchServiceRequest_OnSucceeded;
                this.FindArtikelServiceRequest.OnThrewException -= ArtikelSearchServiceRequest_OnThrewException;
            }
        }

        /// <summary>
        /// Clears all entry state and returns focus to the article number field.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            this.MengenEingabeViewModel?.Reset();
            // Clearing the number also clears resolvedArtikel. The combinations are set to null
            // explicitly afterwards, whatever
            // ResetValidMhdChargeCombinationsWhenArtikelNummerChanged says.
            this.ArtikelNummer = string.Empty;
            this.RequiresChargeInput = true;
            this.RequiresMhdInput = true;
            this.ValidMhdChargeCombinations = null;
            this.GeforderteMenge = null;
            // Setting this to null hides the edit controls and re-enables the article number
            // entry.
            EditArtikel = null;

            SetFocusAndDesiredIdentifier(nameof(ArtikelNummer));
        }

        public override bool SetFocus(string identifier)
        {
            // Identifiers this view model does not handle itself are passed on to the quantity
            // child.
            return base.SetFocus(identifier) || (this.MengenEingabeViewModel?.SetFocus(identifier) ?? false);
        }

        public bool IsSubmitArtikelButtonEnabled()
        {
            // Example: number "" and Menge 3 disables the button. Number "" and Menge 0 stays
            // enabled, and Submit then reports OnFinished(null).
            if (String.IsNullOrWhiteSpace(this.ArtikelNummer) && this.Menge > 0) // Falls die Artikelnummer leer ist, soll man erstmal eine Menge angeben können
                return false;

            return true;
        }

        /// <summary>
        /// Loads an existing booking line for editing or for a scanned article.
        /// </summary>
        public void SetValuesFromBuchungArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel, bool mengenEingabeDisabledForArtikelWithSeriennummerverfolgung = false, bool setMenge = true)
        {
            // Setting EditArtikel first lets edit-control visibility update before the fields are
            // filled.
            EditArtikel = buchungArtikel.Artikel;

            // Charge and Mhd are assigned after the number because setting the number can clear
            // them.
            this.ArtikelNummer = buchungArtikel.Artikel.Nummer;
            this.Charge = buchungArtikel.ArtikelInfo.Charge;
            this.Mhd = buchungArtikel.ArtikelInfo.Mhd;

            IsChargeVisible = buchungArtikel.Artikel.IsChargeArtikel;
            IsMhdVisible = buchungArtikel.Artikel.IsMhdArtikel;

            // Sowohl bei setMenge == true als auch == false kann die Menge angepasst werden
            // setMenge == false wird verwendet, wenn man mit dem Scanner den Artikel angibt
            if (setMenge)
                Menge = buchungArtikel.ArtikelInfo.Menge;

            // Sperrung der Mengeneingabe falls der Artikel eine Seriennummer hat
            if (mengenEingabeDisabledForArtikelWithSeriennummerverfolgung && buchungArtikel.Artikel.IsSeriennummerverfolgung)
            {
                // Serial-tracked articles get a locked quantity when the caller asks for it;
                // AdjustMengeAccordingToMode then does nothing.
                this.MengenEingabeViewModel.IsEnabled = false;
            }
            else
            {
                this.MengenEingabeViewModel.IsEnabled = true;
            }

            // This must come last, because setting ArtikelNummer above resets resolvedArtikel to
            // null.
            this.resolvedArtikel = buchungArtikel.Artikel;
        }

        public void AdjustMengeAccordingToMode(double menge)
        {
            // A disabled quantity entry ignores mode-based adjustments.
            if(!this.MengenEingabeViewModel.IsEnabled) return;
            this.MengenEingabeViewModel.HandleMengenSelection(menge);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.MengenEingabeViewModel != null)
                this.MengenEingabeViewModel.PropertyChanged -= this.MengenEingabeViewModel_PropertyChanged;

            base.Dispose(disposing);
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanned text is treated as typed article number input and submitted only if the
            // command can execute.
            this.ArtikelNummer = input;
            this.SubmitArtikelCommand.ExecuteIfCan();
        }

        private void ArtikelSearchServiceRequest_OnSucceeded()
        {
            var artikelListFromService = this.FindArtikelServiceRequest.ArtikelList;

            // A null or empty result ends the flow here, with no message and no event.
            if (artikelListFromService == null || artikelListFromService.Count <= 0)
                return;

            ContinueWithFoundArtikelList(artikelListFromService.ToList());
        }

        private void ContinueWithFoundArtikelList(IReadOnlyList<TArtikel> resultList)
        {
            // More than one match stops the flow: an error is broadcast and the host asks the user
            // to choose.
            if (resultList.Count > 1)
            {
                // Es darf nicht mehr als 1 Artikel gefunden werden
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtEindeutig_Message"));

                OnStoppedDueToNotDistinctArtikel?.Invoke(resultList, ContinueWithFoundArtikel);

                return;
            }
            else
            {
                // Callers pass only non-empty lists, so index 0 exists.
                var foundArtikel = resultList[0];

                ContinueWithFoundArtikel(foundArtikel);
            }
        }

        private void ContinueWithFoundArtikel(Artikel artikel)
        {
            // Used as the callback given to OnStoppedDueToNotDistinctArtikel.
            ContinueWithFoundArtikel(artikel as TArtikel);
        }

        private void ContinueWithFoundArtikel(TArtikel artikel)
        {
            // A Faktor other than 1 scales the entered quantity. For example, Menge 2 with Faktor
            // 12 becomes 24, and the number is replaced by the article's own Nummer, which clears
            // resolvedArtikel until ContinueWithArtikel sets it again.
            if (Math.Abs(artikel.Faktor - 1.0) > Double.Epsilon)
            {
                Menge *= artikel.Faktor;
                ArtikelNummer = artikel.Nummer;
            }
            ContinueWithArtikel(artikel);
        }

        /// <summary>
        /// Returns true only when the prefix setting is on and the input is "#" followed by a
        /// quantity that parses to a value above zero. For example, "#5" sets Menge to 5. Parse
        /// errors are swallowed and give false, so the text is then treated as an article number.
        /// </summary>
        private bool HandleQuantityInput(string input)
        {
            // filter #Menge-Prefix handling
            if (!SettingsData.QuantityPrefixEnabled)
                return false;

            if (input == null || !input.StartsWith("#"))
                return false;

            try
            {
                var quantity = input.Substring(1);
                var parsedQuantityNumber = mengeParser.ParseMenge(quantity);

                if (parsedQuantityNumber > 0)
                {
                    Menge = parsedQuantityNumber;
                    return true;
                }
            }
            catch (Exception)
            {

            }

            return false;
        }

        private void SubmitArtikel()
        {
            // A quantity prefix is consumed: the field is emptied and no article lookup happens.
            if (HandleQuantityInput(ArtikelNummer))
            {
                ArtikelNummer = string.Empty;
                return;
            }

            // A quantity of zero or less means nothing is booked and the host receives
            // OnFinished(null).
            if (Menge > 0)
            {
                // Lookup order: the already resolved article, then the loaded lists (number
                // trimmed), then the asynchronous service (number as typed), and finally a
                // not-found error.
                if (resolvedArtikel != null)
                {
                    ContinueWithArtikel(resolvedArtikel);
                    return;
                }

                var foundArtikelList = this.LoadedArtikelContainer?.FindArtikelInLoadedLists(ArtikelNummer?.Trim());

                if (foundArtikelList != null && foundArtikelList.Count > 0)
                {
                    ContinueWithFoundArtikelList(foundArtikelList);
                    return;
                }

                if (this.FindArtikelServiceRequest != null)
                {
                    this.FindArtikelServiceRequest.SearchKeyword = ArtikelNummer;
                    this.FindArtikelServiceRequest.Refresh();
                    // The flow resumes in ArtikelSearchServiceRequest_OnSucceeded or
                    // _OnThrewException once the request completes.
                    return;
                }

                // With neither a container nor a service request available, this is reported the
                // same way as a service not-found result.
                HandleArtikelSearchException(new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound")));
            }
            else
            {
                OnFinished?.Invoke(null);
            }
        }

        private bool IsMhdLizenzMissing()
        {
            // The licence is checked only when DoCheckForMhdLizenz is set; otherwise it counts as
            // present.
            return DoCheckForMhdLizenz && !this.userState.HasMhdLizenz();
        }

        private void HandleMissingMhdLizenz()
        {
            TextBroadcastService.Broadcast(
                TextBroadcastType.Error,
                LocalizationProvider.Localize("ArtikelEingabe_KeineMhdLizenz"));
            OnStoppedDueToMissingLizenz?.Invoke();
        }

        /// <summary>
        /// Checks run in this order: divisibility, licence for serial-tracked articles, licence and
        /// missing Charge for batch articles, then licence, presence and parse of the MHD. The
        /// first failure stops the flow.
        /// </summary>
        private void ContinueWithArtikel(TArtikel artikel)
        {
            // Stored before validation so that a submit after the user supplies the missing input
            // skips the lookup.
            this.resolvedArtikel = artikel;

            // A fractional quantity such as 1.5 is rejected for articles that are not divisible.
            if (MengenUtils.IsMengeDecimal(Menge) && !artikel.IsTeilbar)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtTeilbar"));

                OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
                return;
            }

            if (artikel.IsSeriennummerverfolgung && IsMhdLizenzMissing())
            {
                HandleMissingMhdLizenz();
                return;
            }

            if (this.RequiresChargeInput && artikel.IsChargeArtikel &&
                IsMhdLizenzMissing())
            {
                HandleMissingMhdLizenz();
                return;
            }

            if (this.RequiresChargeInput && artikel.IsChargeArtikel &&
                string.IsNullOrWhiteSpace(Charge))
            {
                // The user is sent to the picker when it is shown, otherwise to the newly visible
                // Charge field.
                if (this.IsMhdChargeCombinationPickerVisible)
                {
                    SetFocusAndDesiredIdentifier(nameof(ValidMhdChargeCombinationViewModels));
                }
                else
                {
                    this.IsChargeVisible = true;
                    SetFocusAndDesiredIdentifier(nameof(Charge));
                }

                OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
                return;
            }

            if (this.RequiresMhdInput && artikel.IsMhdArtikel)
            {
                if (IsMhdLizenzMissing())
                {
                    HandleMissingMhdLizenz();
                    return;
                }

                if (string.IsNullOrWhiteSpace(MhdText))
                {
                    if (IsMhdChargeCombinationPickerVisible)
                    {
                        SetFocusAndDesiredIdentifier(nameof(ValidMhdChargeCombinationViewModels));
                    }
                    else
                    {
                        this.IsMhdVisible = true;
                        SetFocusAndDesiredIdentifier(nameof(MhdText));
                    }

                    OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
                    return;
                }

                // The text is parsed again on every submit, so text the user typed overrides a
                // prefilled Mhd.
                var parsedDate = this.dateTimeParser.ParseDateString(MhdText);
                if (parsedDate.HasValue)
                {
                    this.Mhd = parsedDate.Value;
                }
                else
                {
                    // Today's date, formatted the same way as the MHD field, is passed as an
                    // argument to the error message.
                    string shortDate = DateTimeFormatter.ToShortDate(DateTime.Now);
                    TextBroadcastService.Broadcast(
                        TextBroadcastType.Error,
                        LocalizationProvider.Localize("ArtikelEingabe_Mhd_Falsches_Datum", shortDate));

                    OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
                    return;
                }
            }

            // Cleared on success so the next entry is resolved again.
            this.resolvedArtikel = null;

            var warenBuchungArtikel = WarenBuchungArtikelFromArtikel(artikel);
            OnFinished?.Invoke(warenBuchungArtikel);
        }

        private WarenBuchungArtikel<TArtikel, TArtikelInfo> WarenBuchungArtikelFromArtikel(TArtikel artikel)
        {
            var warenBuchungArtikel = new WarenBuchungArtikel<TArtikel, TArtikelInfo>(artikel);
            warenBuchungArtikel.ArtikelInfo.Menge = Menge;
            // Charge is copied only for batch articles, and Mhd only for MHD articles that have a
            // value.
            if (artikel.IsChargeArtikel)
                warenBuchungArtikel.ArtikelInfo.Charge = Charge;
            if (artikel.IsMhdArtikel)
            {
                if (Mhd.HasValue)
                    warenBuchungArtikel.ArtikelInfo.Mhd = Mhd.Value;
            }

            return warenBuchungArtikel;
        }

        private void Cancel()
        {
            OnCancelled?.Invoke();
        }

        private void DeleteArtikel()
        {
            // With a container, the first loaded article matching the untrimmed number is used;
            // otherwise resolvedArtikel is used. OnDeleted receives null when neither yields an
            // article.
            var artikel = this.LoadedArtikelContainer != null ? this.LoadedArtikelContainer.FindArtikelInLoadedLists(ArtikelNummer).FirstOrDefault() : this.resolvedArtikel;
            var warenBuchungArtikel = artikel != null ? WarenBuchungArtikelFromArtikel(artikel) : null;
            OnDeleted?.Invoke(warenBuchungArtikel);
        }

        private void ArtikelSearchServiceRequest_OnThrewException(Exception e)
        {
            HandleArtikelSearchException(e);
        }

        private void HandleArtikelSearchException(Exception e)
        {
            // Besserer Fehlertext beim ArtikelNotFoundException
            if (e.GetType() == typeof(NotFoundException) && this.OnNotFoundException != null)
            {
                this.OnNotFoundException();
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }

        private void MengenEingabeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The child's Menge notification is re-raised as this view model's Menge and
            // re-evaluates the submit button.
            if (e.PropertyName.Equals(nameof(Menge)))
            {
                OnPropertyChanged(nameof(Menge));
                this.SubmitArtikelCommand.OnCanExecuteChanged();
            }
        }

        private void UpdateValidMhdChargeCombinationsViewModel()
        {
            // A null or empty list removes all entries, which sets the selection to null.
            if (ValidMhdChargeCombinations == null || ValidMhdChargeCombinations.Count == 0)
            {
                ValidMhdChargeCombinationViewModels = null;
                return;
            }

            var viewModels = new List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>();

            // The placeholder is created through the factory with a null argument, while real
            // entries each wrap their combination item.
            var emptyItemViewModel = ViewModelFactory.CreateViewModel<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>(null, new[] { typeof(IBaseViewModelParams) });
            emptyItemViewModel.Title = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Empty");
            viewModels.Add(emptyItemViewModel);

            foreach (var item in ValidMhdChargeCombinations)
            {
                var viewModel = this.CreateViewModel<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>(item);
                viewModels.Add(viewModel);
            }

            ValidMhdChargeCombinationViewModels = viewModels;
        }

        private void UpdateCombinationPickerVisibility()
        {
            // The picker is shown when at least one combination exists; null counts as none.
            IsMhdChargeCombinationPickerVisible = (ValidMhdChargeCombinations?.Count > 0);
        }

        private void UpdateMhdChargeCombinationTitle()
        {
            // A null list leaves the previous title unchanged, as does a list that contains
            // neither a batch nor an MHD.
            if (ValidMhdChargeCombinations == null)
                return;

            bool isChargeTitleNecessary = ValidMhdChargeCombinations.Any(c => !string.IsNullOrEmpty(c.ChargeNummer));
            // A year of 1 (DateTime.MinValue) counts as no MHD.
            bool isMhdTitleNecessary = ValidMhdChargeCombinations.Any(c => c.Mhd.Year > 1);

            if (isChargeTitleNecessary && isMhdTitleNecessary)
                MhdChargeCombinationTitle = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination");
            else if (isChargeTitleNecessary)
                MhdChargeCombinationTitle = ChargeTitle;
            else if (isMhdTitleNecessary)
                MhdChargeCombinationTitle = MhdTitle;
        }

        private void SetValuesFromMhdChargeCombination(ArtikelAufWarenLagerPlatzItem artikel)
        {
            this.Charge = artikel?.ChargeNummer;
            // An MHD with year 1 becomes null; a null item clears both Charge and Mhd.
            this.Mhd = artikel != null && artikel.Mhd.Year > 1 ? (DateTime?)artikel.Mhd : null;
            if (artikel != null)
            {
                // The cap is the smaller of the required quantity and the stock on the slot, and
                // the current quantity is lowered to fit it. For example, GeforderteMenge 10,
                // MengeAktuell 6 and Menge 8 give MaxMenge 6 and Menge 6.
                double maxMenge = this.GeforderteMenge.HasValue ? Math.Min(this.GeforderteMenge.Value, artikel.MengeAktuell) : artikel.MengeAktuell;
                this.MengenEingabeViewModel.MaxMenge = maxMenge;
                this.Menge = Math.Min(maxMenge, Menge);
            }
        }

        private void SetSelectedMhdChargeCombinationInternal(MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> value)
        {
            // The notification uses the public property name, and the prefill runs only when the
            // selection actually changes.
            if (Set(ref this.selectedMhdChargeCombination, value, false, nameof(SelectedMhdChargeCombination)))
            {
                SetValuesFromMhdChargeCombination(value?.DefinedModel);
            }
        }

        private void UpdateEditControlsVisibility()
        {
            // Edit controls are shown only when edit mode is enabled and an article is being
            // edited.
            AreEditControlsVisible = AreEditControlsEnabled && EditArtikel != null;
        }
    }
}
