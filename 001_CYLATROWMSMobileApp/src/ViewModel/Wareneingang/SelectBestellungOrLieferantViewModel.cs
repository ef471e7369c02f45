/*
 * Runs the first goods-receipt step, where the user picks either an open order or a supplier with
 * open orders before continuing. Scanned or typed article numbers go to the domain object's
 * AddArtikelNummer, and its ArtikelNummern collection is mirrored into one space-joined display
 * string. A mode switch toggles which of the two lists is in use, copies the mode to the domain
 * object, and refreshes every command whose enabled state depends on it. Event handlers on the
 * domain's request objects are attached in OnAppearing and removed in OnDisappearing, so they are
 * only active while the page is shown. Continue writes the selected order or supplier into the
 * shared goods-receipt object.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class SelectBestellungOrLieferantViewModel : PageViewModel
    {
        #region Felds

        /// <summary>
        /// Text of the single article-number entry; SubmitArtikel sends it to the domain object.
        /// </summary>
        private string artikelNummer;
        /// <summary>
        /// Display copy of the domain's collected article numbers, rebuilt by UpdateArtikelNummer
        /// and never edited on its own.
        /// </summary>
        private string artikelNummern;
        private BestellungOrLieferantDomainMode mode;

        #endregion

        #region Constructors and Destructors

        public SelectBestellungOrLieferantViewModel(IPageViewModelParams parameters, ISelectBestellungOrLieferant selectBestellungOrLieferant , IWareneingang wareneingang) : base(parameters)
        {
            this.SelectBestellungOrLieferant = selectBestellungOrLieferant ?? throw new ArgumentNullException(nameof(selectBestellungOrLieferant));
            this.Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            // Both sub-list view models are built over the domain's request objects, and
            // IsContinueButtonEnabled and Continue read SelectedItem from those same objects.
            this.OffeneBestellungenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<LieferantenBestellung, LieferantenBestellungViewModel>>(this.SelectBestellungOrLieferant.OffeneBestellungen);
            this.LieferantenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<CYLATRO.WMS.MobileApp.Model.Lieferant.Lieferant, LieferantViewModel>>(this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen);
            this.DoPlayReadySoundOnAppearing = true;
            DesiredFocusIdentifier = "ArtikelNummer";
            // The backing field is set directly because the Mode setter raises CanExecuteChanged
            // on commands that are not created until the lines below.
            this.mode = BestellungOrLieferantDomainMode.Bestellung;
            Title = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Title");
            ModeBestellungTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Mode_Bestellung");
            ModeLieferantTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Mode_Lieferant");
            ArtikelNummerTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Artikelnummer");
            ArtikelNummernTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Artikelnummern");
            LieferscheinTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Lieferschein");
            SubmitArtikelButtonText = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Submit_Artikelnummer_Button_Title");
            ContinueButtonText = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Continue_Button_Title");


            // ModeIndex casts a list position straight to the enum, so this order has to match the
            // enum's numeric order.
            this.Modes = new ObservableCollection<string> {ModeBestellungTitle, ModeLieferantTitle};
            // ContinueCommand is re-evaluated whenever the mode, either list's SelectedItem or a
            // Reset changes, because its enabled state depends on all of them.
            this.ContinueCommand = CreateCommand(this.Continue, this.IsContinueButtonEnabled);
            this.ClearArtikelNummernCommand = CreateCommand(this.Clear, () => ClearArtikelNummernEnabled);
            this.SubmitArtikelCommand = CreateCommand(this.SubmitArtikel, this.IsSubmitArtikelButtonEnabled);
            // Each mode command can run only while the other mode is active, so pressing it always
            // switches.
            this.SetBestellungModeCommand = CreateCommand(() => Mode = BestellungOrLieferantDomainMode.Bestellung, () => IsModeLieferant);
            this.SetLieferantModeCommand = CreateCommand(() => Mode = BestellungOrLieferantDomainMode.Lieferant, () => IsModeBestellung);
        }

        #endregion

        #region Public Properties


        public ServiceListRequestListViewModel<CYLATRO.WMS.MobileApp.Model.Lieferant.Lieferant, LieferantViewModel> LieferantenViewModel { get; set; }

        public ServiceListRequestListViewModel<LieferantenBestellung, LieferantenBestellungViewModel> OffeneBestellungenViewModel { get; set; }

        public ISelectBestellungOrLieferant SelectBestellungOrLieferant { get; }

        public IWareneingang Wareneingang { get; }

        public string ModeBestellungTitle { get; }

        public string ModeLieferantTitle { get; }

        public ObservableCollection<string> Modes { get; }

        /// <summary>
        /// Setting Mode notifies the two derived flags and refreshes the mode and Continue
        /// commands, since all of them depend on the mode. It then pushes the value to the domain
        /// object, which keeps the domain's Mode in step with the screen after every switch.
        /// </summary>
        public BestellungOrLieferantDomainMode Mode
        {
            get => this.mode;

            private set
            {
                this.Set(ref this.mode, value);

                OnPropertyChanged(nameof(this.IsModeBestellung));
                OnPropertyChanged(nameof(this.IsModeLieferant));

                SetBestellungModeCommand.OnCanExecuteChanged();
                SetLieferantModeCommand.OnCanExecuteChanged();
                ContinueCommand.OnCanExecuteChanged();

                this.SelectBestellungOrLieferant.Mode = value;
            }
        }

        /// <summary>
        /// Integer form of Mode for index-based selection; for example, index 1 is cast to the enum
        /// member whose value is 1.
        /// </summary>
        public int ModeIndex
        {
            get => (int) this.Mode;

            set => Mode = (BestellungOrLieferantDomainMode) value;
        }

        public bool IsModeBestellung => this.mode == BestellungOrLieferantDomainMode.Bestellung;

        public bool IsModeLieferant => this.mode == BestellungOrLieferantDomainMode.Lieferant;

        /// <summary>
        /// The Submit command is re-evaluated on every change because it is enabled only for text
        /// that is not blank.
        /// </summary>
        public string ArtikelNummer
        {
            get => this.artikelNummer;
            set
            {
                this.Set(ref this.artikelNummer, value);
                SubmitArtikelCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// No backing field: the value lives on the goods-receipt object, and the getter returns an
        /// empty string when that is null.
        /// </summary>
        public string Lieferschein
        {
            get => this.Wareneingang?.Lieferschein ?? string.Empty;
            set => this.Wareneingang.Lieferschein = value;
        }

        /// <summary>
        /// The setter also refreshes the Clear command and ClearArtikelNummernEnabled, which depend
        /// on this string.
        /// </summary>
        public string ArtikelNummern
        {
            get => this.artikelNummern;

            set
            {
                this.Set(ref this.artikelNummern, value);
                ClearArtikelNummernCommand.OnCanExecuteChanged();
                OnPropertyChanged(nameof(this.ClearArtikelNummernEnabled));
            }
        }

        public string ArtikelNummerTitle { get; }

        public string LieferscheinTitle { get; }

        public string ArtikelNummernTitle { get; }

        public string SubmitArtikelButtonText { get; }

        public string ContinueButtonText { get; }

        public RelayCommand ContinueCommand { get; }

        /// <summary>
        /// A string that holds only whitespace counts as empty, so Clear stays disabled for it.
        /// </summary>
        public bool ClearArtikelNummernEnabled => !string.IsNullOrWhiteSpace(ArtikelNummern);

        public RelayCommand ClearArtikelNummernCommand { get; }

        public RelayCommand SubmitArtikelCommand { get; }
        public RelayCommand SetBestellungModeCommand { get; }
        public RelayCommand SetLieferantModeCommand { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Clears the domain state and both list selections, then re-evaluates Continue, which
        /// becomes disabled because no item is selected any more, and empties the entry field.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.SelectBestellungOrLieferant.Reset();
            this.SelectBestellungOrLieferant.OffeneBestellungen.SelectedItem = null;
            this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.SelectedItem = null;
            this.ContinueCommand.OnCanExecuteChanged();
            this.ArtikelNummer = string.Empty;
        }

        /// <summary>
        /// Only the selection of the list that matches the mode counts; for example, in Lieferant
        /// mode with an order selected but no supplier, the result is false.
        /// </summary>
        public bool IsContinueButtonEnabled()
        {
            if (this.IsModeBestellung && this.SelectBestellungOrLieferant.OffeneBestellungen.SelectedItem != null)
            {
                return true;
            }

            if (this.IsModeLieferant && this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.SelectedItem != null)
            {
                return true;
            }

            return false;
        }

        public bool IsSubmitArtikelButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(ArtikelNummer))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handlers are attached on every appearance and removed in OnDisappearing; without that
        /// pairing, each new appearance would add a further copy of each handler. The display
        /// string is synced at once, so numbers collected before the page appeared show up. When
        /// ArtikelNummern is null, neither the subscription nor the sync happens.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            this.SelectBestellungOrLieferant.OffeneBestellungen.PropertyChanged += OffeneBestellungen_PropertyChanged;
            this.SelectBestellungOrLieferant.OffeneBestellungen.OnThrewException += OffeneBestellungen_OnThrewException;

            this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.PropertyChanged += LieferantenMitOffenenBestellungen_PropertyChanged;
            this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.OnThrewException += LieferantenMitOffenenBestellungen_OnThrewException;

            // Errors from the article-memory lookup go straight to the general handler, with no
            // special case for "not found".
            this.SelectBestellungOrLieferant.FindArtikelByArtikelSpeicher.OnThrewException += ExceptionHandler.HandleException;

            this.SelectBestellungOrLieferant.OnDuplicateArtikelNummerAdded += SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded;


            if (this.SelectBestellungOrLieferant.ArtikelNummern != null)
            {
                this.SelectBestellungOrLieferant.ArtikelNummern.CollectionChanged += DomainModel_ArtikelNummern_CollectionChanged;
                UpdateArtikelNummer();
            }
        }

        /// <summary>
        /// Must remove exactly the handlers that OnAppearing attached, with the same null check on
        /// ArtikelNummern.
        /// </summary>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this.SelectBestellungOrLieferant.OffeneBestellungen.PropertyChanged -= OffeneBestellungen_PropertyChanged;
            this.SelectBestellungOrLieferant.OffeneBestellungen.OnThrewException -= OffeneBestellungen_OnThrewException;

            this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.PropertyChanged -= LieferantenMitOffenenBestellungen_PropertyChanged;
            this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.OnThrewException -= LieferantenMitOffenenBestellungen_OnThrewException;

            this.SelectBestellungOrLieferant.FindArtikelByArtikelSpeicher.OnThrewException -= ExceptionHandler.HandleException;

            this.SelectBestellungOrLieferant.OnDuplicateArtikelNummerAdded -= SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded;

            if (this.SelectBestellungOrLieferant.ArtikelNummern != null)
            {
                this.SelectBestellungOrLieferant.ArtikelNummern.CollectionChanged -= DomainModel_ArtikelNummern_CollectionChanged;
            }
        }

        /// <summary>
        /// A scanner read fills the entry field and submits it only if the Submit command's enabled
        /// check allows it; blank input just lands in the field.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            this.ArtikelNummer = input;
            this.SubmitArtikelCommand.ExecuteIfCan();
        }

        /// <summary>
        /// Raised by the domain object when a number that was already collected is added again, and
        /// shown as an error.
        /// </summary>
        private void SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded()
        {
            string args = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_SchonGescannt");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, args);
        }

        private void OffeneBestellungen_OnThrewException(Exception obj)
        {
            HandleOffeneBestellungenException(obj);
        }

        private void LieferantenMitOffenenBestellungen_OnThrewException(Exception obj)
        {
            HandleOffeneBestellungenException(obj);
        }

        /// <summary>
        /// Shared by both lists. For a NotFoundException, the message depends on whether article
        /// numbers are already collected: with at least one, it says the article does not fit the
        /// others or appears in no open order; with none, it says only the latter. The type check
        /// is exact, so subclasses go to the general handler.
        /// </summary>
        private void HandleOffeneBestellungenException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                string localizeKey = this.SelectBestellungOrLieferant.ArtikelNummern.Any()
                    ? "Wareneingang_SelectBestellungOrLieferant_ArtikelPassNichtZuDenAnderenOderKommtInKeinerOffenenBestellungVor"
                    : "Wareneingang_SelectBestellungOrLieferant_ArtikelKommtInKeinerOffenenBestellungVor";
                string args = LocalizationProvider.Localize(localizeKey);
                TextBroadcastService.Broadcast(TextBroadcastType.Error, args);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }

        private void DomainModel_ArtikelNummern_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateArtikelNummer();
        }

        /// <summary>
        /// Joins the domain's numbers with single spaces; for example, "A1" and "B2" give "A1 B2",
        /// and an empty collection gives an empty string.
        /// </summary>
        private void UpdateArtikelNummer()
        {
            ArtikelNummern = string.Join(" ", this.SelectBestellungOrLieferant.ArtikelNummern);
        }

        /// <summary>
        /// Only SelectedItem changes matter here, because the Continue button depends on nothing
        /// else in this object.
        /// </summary>
        private void OffeneBestellungen_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(this.SelectBestellungOrLieferant.OffeneBestellungen.SelectedItem)))
            {
                this.ContinueCommand.OnCanExecuteChanged();
            }
        }

        private void LieferantenMitOffenenBestellungen_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.SelectedItem)))
            {
                this.ContinueCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// In order mode, an order marked as an external warehouse is assigned only inside the
        /// alert's accept callback, so cancelling leaves Wareneingang.Bestellung unchanged. A
        /// normal order, or the selected supplier in supplier mode, is assigned at once.
        /// </summary>
        private void Continue()
        {
            if (IsModeBestellung)
            {
                var bestellung = this.SelectBestellungOrLieferant.OffeneBestellungen.SelectedItem;
                if (bestellung.IsExternalWarehouse)
                {
                    AlertService.DisplayAlert(LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Title"),
                        LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Message"),
                        LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Accept"),
                        () => Wareneingang.Bestellung = bestellung,
                        LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Cancel"));
                }
                else
                {
                    Wareneingang.Bestellung = bestellung;
                }
            }
            else
            {
                this.Wareneingang.Lieferant = this.SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.SelectedItem;
            }
        }

        /// <summary>
        /// Only the domain collection is cleared; the display string follows through the
        /// CollectionChanged handler while the page is shown.
        /// </summary>
        private void Clear()
        {
            this.SelectBestellungOrLieferant.ArtikelNummern.Clear();
        }

        /// <summary>
        /// Duplicates are reported by the domain object through OnDuplicateArtikelNummerAdded; the
        /// entry field is not cleared here.
        /// </summary>
        private void SubmitArtikel()
        {
            this.SelectBestellungOrLieferant.AddArtikelNummer(ArtikelNummer);
        }

        #endregion
    }
}
