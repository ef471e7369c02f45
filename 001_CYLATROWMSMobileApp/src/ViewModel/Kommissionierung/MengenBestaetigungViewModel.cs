/*
 * Confirms the quantity of one booking article by having the user enter its article number. The
 * page shows the formatted quantity and an instruction naming the expected number. Setting
 * BuchungArtikel, or the page appearing, refreshes these texts and resets the article input with
 * best-before, batch and quantity input switched off. A matching entry or the confirm command
 * raises OnMengeBestaetigt with BuchungArtikel. A different number only resets the input, and the
 * cancel command raises OnCancelled. Bluetooth input is passed on to the article input.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class MengenBestaetigungViewModel : PageViewModel
    {
        private readonly IMengeFormatter mengeFormatter;
        private string menge;
        /// <summary>
        /// Article being confirmed; its ArtikelInfo.Menge and Artikel.Nummer feed the displayed
        /// quantity, the instruction and the placeholder.
        /// </summary>
        private WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel;
        private string instruction;
        
        public MengenBestaetigungViewModel(IPageViewModelParams parameters, IMengeFormatter mengeFormatter) : base(parameters)
        {
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            ArtikelEingabe = CreateSubViewModel<StandardArtikelEingabeViewModel>();
            // Configured once here so the input starts with the extra fields off even before any
            // BuchungArtikel is set; UpdateValues repeats this after each Reset.
            ConfigureArtikelEingabe();
            
            ConfirmationButtonTitle =  LocalizationProvider.Localize("MengenBestaetigung_Confirmation_Button_Title");
            CancelButtonTitle =  LocalizationProvider.Localize("MengenBestaetigung_Cancel_Button_Title");

            ConfirmationCommand = CreateCommand(Confirm, nameof(ConfirmationCommand));
            CancelCommand = CreateCommand(Cancel, nameof(CancelCommand));

            DesiredFocusIdentifier = "MengenBestaetigungArtikelNummer";
        }
        
        public event Action<WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>> OnMengeBestaetigt;

        public event Action OnCancelled;
        
        public string ConfirmationButtonTitle { get; }
        
        public string CancelButtonTitle { get; }
        
        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }
        
        public WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> BuchungArtikel
        {
            get => buchungArtikel;
            // The setter does not go through Set, so no change is raised for BuchungArtikel
            // itself; the visible texts still update because UpdateValues sets Menge and
            // Instruction through Set.
            set
            {
                buchungArtikel = value;
                UpdateValues();
            }
        }
        
        public string Menge
        {
            get => menge;
            // Only UpdateValues writes this, always as the formatter's text for ArtikelInfo.Menge.
            private set => Set(ref menge, value);
        }
        
        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }
        
        public string Instruction
        {
            get => instruction;
            set => Set(ref instruction, value);
        }

        /// <summary>
        /// Announces the expected quantity as an info message; it does nothing when there is no
        /// article or no article info.
        /// </summary>
        public void BroadcastMenge()
        {
            var buchungArtikelInfo = BuchungArtikel?.ArtikelInfo;
            if (buchungArtikelInfo == null) 
                return;

            var message = LocalizationProvider.Localize("MengenBestaetigung_Message", buchungArtikelInfo.Menge);
            TextBroadcastService.Broadcast(TextBroadcastType.Info, text: message);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Refreshing on appearance also resets any input left over from an earlier visit.
            UpdateValues();
            // Subscribed only while the page is visible; removed again in OnDisappearing.
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
        }
        
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // Finishing the article input with the expected article number counts as confirmation
            // and reports BuchungArtikel, not the entered article.
            if (buchungArtikel?.Artikel?.Nummer != BuchungArtikel?.Artikel?.Nummer)
            {
                // A differing number resets the input, including a null entry when BuchungArtikel
                // has a number. When both numbers are null they compare equal and Confirm runs.
                UpdateValues();
                return;
            }
            Confirm();
        }

        private void Confirm()
        {
            // Subscribers receive BuchungArtikel, not the entered article, and receive null if
            // none was set.
            OnMengeBestaetigt?.Invoke(BuchungArtikel);
        }

        private void Cancel()
        {
            OnCancelled?.Invoke();
        }

        private void UpdateValues()
        {
            var buchungArtikel = BuchungArtikel;
            // Without an article nothing is shown or reset. When one is set, its ArtikelInfo and
            // Artikel are dereferenced below without null checks.
            if (buchungArtikel == null)
                return;
            
            Menge = mengeFormatter.FormatMenge(buchungArtikel.ArtikelInfo.Menge);
            Instruction = LocalizationProvider.Localize("MengenBestaetigung_Instruction", buchungArtikel.Artikel.Nummer);
            
            // The configuration is reapplied right after Reset so that best-before, batch and
            // quantity input stay off whatever state Reset leaves.
            ArtikelEingabe.Reset();
            ConfigureArtikelEingabe();
            // The expected article number becomes the placeholder, set after Reset so it belongs
            // to the fresh input.
            ArtikelEingabe.ArtikelNummerPlaceholder = buchungArtikel.Artikel.Nummer; 
        }

        private void ConfigureArtikelEingabe()
        {
            ArtikelEingabe.RequiresMhdInput = false;
            ArtikelEingabe.RequiresChargeInput = false;
            ArtikelEingabe.MengenEingabeViewModel.IsMengenEingabeVisible = false;
        }
    }
}
