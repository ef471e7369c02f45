/*
 * Page for choosing between the configured replenishment mode and the free mode. The configured
 * mode works through nachschub's current article with PickArtikelSubViewModel, and the free mode
 * picks a source place with SelectQuellPlatzSubViewModel. Changing Mode swaps the registered
 * active sub-view-model, moves focus to it and resets it. The configured option is offered only
 * while nachschub has a current article, and OnAppearing adds or removes it. The target-place
 * command is enabled once the moved quantity exceeds the tolerance.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class SelectNachschubModeViewModel : PageViewModel
    {
        private readonly INachschub nachschub;
        /// <summary>
        /// Kept so OnAppearing can add and remove the configured option by value.
        /// </summary>
        private readonly string nachschubModeText;
        private NachschubSelectArtikelMode mode;
        private BaseViewModel? activeSubViewModel;

        public SelectNachschubModeViewModel(IPageViewModelParams parameters, INachschub nachschub) : base(parameters)
        {
            this.nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));

            //Texte
            Title = LocalizationProvider.Localize("Nachschub_SelectArtikel_Title");
            string modeFrei = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_Mode_Frei");
            nachschubModeText = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_Mode_Konfiguriert");
            ZielplatzButtonText = LocalizationProvider.Localize("Nachschub_SelectNachschubMode_ZielplatzButton");

            // Both sub-view-models are created once with the same nachschub and only swapped in
            // and out afterwards.
            PickArtikelSubViewModel = CreateViewModel<PickArtikelSubViewModel>(this.nachschub);
            SelectQuellPlatzSubViewModel = CreateViewModel<SelectQuellPlatzSubViewModel>(this.nachschub);
            // ModeIndex casts the selected position straight to NachschubSelectArtikelMode, so
            // this order has to match the enum's numeric values.
            Modes = new ObservableCollection<string>
            {
                modeFrei,
                nachschubModeText
            };
        
            //Model
            Mode = NachschubSelectArtikelMode.Konfiguriert;
            
            //Commands
            ZielplatzCommand = CreateCommand(Zielplatz, IsZielplatzButtonEnabled, nameof(ZielplatzCommand));
        }

        public NachschubSelectArtikelMode Mode
        {
            get { return mode; }
            private set
            {
                // Set returns true only for a real change, so assigning the current mode again
                // neither swaps nor resets the sub-view-model.
                if (Set(ref mode, value, false, nameof(Mode)))
                {
                    OnPropertyChanged(nameof(ModeIndex));
                    OnPropertyChanged(nameof(IsModeKonfiguriert));
                    OnPropertyChanged(nameof(IsModeFrei));
                    ActiveSubViewModel = value == NachschubSelectArtikelMode.Konfiguriert
                        ? PickArtikelSubViewModel
                        : SelectQuellPlatzSubViewModel;
                    // Reset runs after the swap, so the newly active sub-view-model starts from a
                    // cleared or re-applied state.
                    activeSubViewModel?.Reset();
                }
            }
        }

        public bool IsModeKonfiguriert
        {
            get { return mode == NachschubSelectArtikelMode.Konfiguriert; }
        }

        public bool IsModeFrei
        {
            get { return mode == NachschubSelectArtikelMode.Frei; }
        }

        /// <summary>
        /// The picker binds to this index; each write goes through the Mode setter and its side
        /// effects.
        /// </summary>
        public int ModeIndex
        {
            get
            {
                return (int)Mode;
            }
            set
            {
                Mode = (NachschubSelectArtikelMode)value;
            }
        }

        public ObservableCollection<string> Modes { get; }

        public string ZielplatzButtonText { get; }

        public RelayCommand ZielplatzCommand { get; }

        public PickArtikelSubViewModel PickArtikelSubViewModel { get; }
        public SelectQuellPlatzSubViewModel SelectQuellPlatzSubViewModel { get; }

        public BaseViewModel? ActiveSubViewModel
        {
            get { return activeSubViewModel; }
            private set
            {
                // The old sub-view-model is removed before the new one is added, so only one is
                // registered at a time.
                if (activeSubViewModel != value)
                {
                    if (activeSubViewModel != null)
                    {
                        RemoveSubViewModel(activeSubViewModel);
                    }

                    activeSubViewModel = value;
                    if (activeSubViewModel != null)
                    {
                        AddSubViewModel(activeSubViewModel);
                        // Focus follows the sub-view-model type: the article entry field for
                        // picking, otherwise the source-place view's own target.
                        if (activeSubViewModel is PickArtikelSubViewModel)
                        {
                            ChangeToPickArtikelSubView();
                        }
                        else
                        {
                            ChangeToSelectQuellPlatzSubView();
                        }
                    }
                }
            }
        }


        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanner input reaches only the active sub-view-model, and is dropped while none is
            // set.
            activeSubViewModel?.HandleBluetoothInput(input);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // A count of 1 means the configured option was removed earlier; re-adding it at the
            // end restores the original order, while Mode stays Frei.
            if (nachschub.CurrendArtikel != null)
            {
                if (Modes.Count == 1)
                {
                    Modes.Add(nachschubModeText);
                }
            }
            else if (Modes.Count > 1)
            {
                // Without a current article, the configured option is dropped and the page falls
                // back to free mode.
                Modes.Remove(nachschubModeText);
                Mode = NachschubSelectArtikelMode.Frei;
            }
        }

        /// <summary>
        /// The target place button is enabled only after some quantity has been moved; a rounding
        /// residue of the double total does not count.
        /// </summary>
        private bool IsZielplatzButtonEnabled() => nachschub.UmgelagerteMenge > NachschubController.MengeTolerance;

        /// <summary>
        /// The command's enabled state comes from IsZielplatzButtonEnabled.
        /// </summary>
        private void Zielplatz()
        {
            nachschub.ZielplatzRequested();
        }

        private void ChangeToPickArtikelSubView()
        {
            // The focus target is copied from the sub-view-model at switch time.
            DesiredFocusIdentifier = PickArtikelSubViewModel.ArtikelEingabe.DesiredFocusIdentifier;
        }

        private void ChangeToSelectQuellPlatzSubView()
        {
            DesiredFocusIdentifier = SelectQuellPlatzSubViewModel.DesiredFocusIdentifier;
        }
    }
}
