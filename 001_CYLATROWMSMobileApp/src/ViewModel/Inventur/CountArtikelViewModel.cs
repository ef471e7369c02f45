/*
 * Drives the article counting page of an inventory for one storage place. An embedded article
 * entry sub-view-model collects each article and quantity, and each finished entry is added to the
 * shared IInventurDomain, which holds the counted list, the selected article and the save state.
 * While the page is visible it listens to the domain's property and list changes and rebuilds
 * ArtikelList from the domain's list, so the rows are only a projection of the domain. Picking a
 * row loads it into the entry for editing or deletion. Leaving with unsaved changes first needs
 * confirmation through an alert.
 */
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Core;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class CountArtikelViewModel : PageViewModel
    {
        private string doneButtonTitle;
        private string instruction;

        /// <summary>
        /// Set only by DeleteChanges once the user confirms discarding changes, so that the
        /// navigation back that follows is allowed; CanDisposeViewModel clears it again after
        /// reading it.
        /// </summary>
        private bool deleteUnsavedChanges;

        public CountArtikelViewModel(IPageViewModelParams parameters,
                                     IInventurDomain inventurDomain) : base(parameters)
        {

            InventurDomain = inventurDomain ?? throw new ArgumentNullException(nameof(inventurDomain));
            ArtikelList = new ObservableRangeCollection<WarenBuchungArtikelViewModel>();

            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>>();
            ArtikelEingabe.AreEditControlsEnabled = true;
            // The entry shares the domain's loaded article container, so the entry and the domain
            // work on the same container object.
            ArtikelEingabe.LoadedArtikelContainer = inventurDomain.LoadedArtikelContainer;

            Title = LocalizationProvider.Localize("Inventur_CountArtikel_Title");

            // ArtikelList is still empty at this point, so the button starts with the empty title.
            UpdateDoneButtonTitle();

            DoneCommand = CreateCommand(Done, "DoneCommand");

            DoPlayReadySoundOnAppearing = true;

            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public string Instruction
        {
            get => instruction;
            set => Set(ref instruction, value);
        }

        public ArtikelEingabeViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> ArtikelEingabe { get; }

        public string DoneButtonTitle
        {
            get => doneButtonTitle;
            set => Set(ref doneButtonTitle, value);
        }

        public RelayCommand DoneCommand { get; }

        public ObservableRangeCollection<WarenBuchungArtikelViewModel> ArtikelList { get; set; }

        /// <summary>
        /// The getter keeps no state of its own: it finds the row whose article equals the domain's
        /// SelectedArtikel, so it returns null when nothing is selected or the rows are not built
        /// yet. The setter writes the selection back to the domain, where any value that is not an
        /// inventory article, null included, clears it, and then loads the selection into the
        /// entry.
        /// </summary>
        public WarenBuchungArtikelViewModel SelectedItemInArtikelList
        {
            get => GetCurrentArtikelViewModel();
            set
            {
                switch (value?.BuchungArtikel)
                {
                    case InventurWarenBuchungArtikel buchungArtikel:
                        InventurDomain.SelectedArtikel = buchungArtikel;
                        break;

                    default:
                        InventurDomain.SelectedArtikel = null;
                        break;
                }

                OnPropertyChanged();

                EditSelectedItem();
            }
        }

        public IInventurDomain InventurDomain { get; }


        public override void Reset()
        {
            base.Reset();

            // Going through the setter also clears the domain's selection and resets the entry.
            SelectedItemInArtikelList = null;
        }

        /// <summary>
        /// Returns true when the user has already confirmed discarding or the domain reports all
        /// changes saved. Otherwise it shows the alert and blocks. Accepting the alert runs
        /// DeleteChanges, which navigates back and reaches this check a second time, now with the
        /// flag set.
        /// </summary>
        public override bool CanDisposeViewModel()
        {
            bool canGoBack = deleteUnsavedChanges || InventurDomain.AllChangesSaved;

            if (!canGoBack)
            {
                AlertService.DisplayAlert(LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Title"),
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Message"),
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Accept"),
                    DeleteChanges,
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Cancel"));
            }

            // Cleared on every call, so one confirmation allows one navigation.
            deleteUnsavedChanges = false;
            return canGoBack;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached here and removed in OnDisappearing. The hidden page therefore
            // gets no updates from the domain or the entry, and showing the page again does not
            // attach them twice.
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled += ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted += ArtikelEingabe_OnDeleted;

            InventurDomain.PropertyChanged += InventurDomain_PropertyChanged;
            InventurDomain.ArtikelList.CollectionChanged += ArtikelList_CollectionChanged;

            // Everything is refreshed on each appearance, because changes made while the page was
            // hidden were not observed.
            UpdateInstruction();
            UpdateArtikelList();
            UpdateDoneButtonTitle();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnCancelled -= ArtikelEingabe_OnCancelled;
            ArtikelEingabe.OnDeleted -= ArtikelEingabe_OnDeleted;

            InventurDomain.PropertyChanged -= InventurDomain_PropertyChanged;
            InventurDomain.ArtikelList.CollectionChanged -= ArtikelList_CollectionChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        private void InventurDomain_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the selection change is forwarded here; list changes arrive through the
            // CollectionChanged handler.
            if (e.PropertyName.Equals(nameof(IInventurDomain.SelectedArtikel)))
            {
                OnPropertyChanged(nameof(SelectedItemInArtikelList));
            }
        }

        private void ArtikelList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateArtikelList();
        }

        /// <summary>
        /// Rebuilds every row from the domain's list in one ReplaceRange instead of patching single
        /// items. It then re-raises the selection, because the row objects it is looked up among
        /// have been replaced.
        /// </summary>
        private void UpdateArtikelList()
        {
            ObservableCollection<WarenBuchungArtikelViewModel> artikelViewModels = new ObservableCollection<WarenBuchungArtikelViewModel>();

            foreach (InventurWarenBuchungArtikel item in InventurDomain.ArtikelList)
            {
                var viewModel = CreateViewModel<WarenBuchungArtikelViewModel>(item);
                
                artikelViewModels.Add(viewModel);
            }

            ArtikelList.ReplaceRange(artikelViewModels);

            OnPropertyChanged(nameof(ArtikelList));

            OnPropertyChanged(nameof(SelectedItemInArtikelList));
        }

        private WarenBuchungArtikelViewModel GetCurrentArtikelViewModel()
        {
            return GetArtikelViewModel(InventurDomain.SelectedArtikel);
        }

        private WarenBuchungArtikelViewModel GetArtikelViewModel(InventurWarenBuchungArtikel warenBuchungArtikel)
        {
            // Matches with Equals on the domain article and returns null when no row holds an
            // equal article.
            return ArtikelList?.FirstOrDefault(vm => vm.BuchungArtikel.Equals(warenBuchungArtikel));
        }

        /// <summary>
        /// After deleting, the entry is cleared and focus returns to the article number field, so
        /// the next item can be scanned directly.
        /// </summary>
        private void ArtikelEingabe_OnDeleted(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            InventurDomain.DeleteSelectedArtikel();

            ArtikelEingabe.Reset();

            SetFocusToDesiredIdentifier();

            // The count is read from ArtikelList, which the CollectionChanged handler rebuilds
            // from the domain's list.
            UpdateDoneButtonTitle();
        }

        private void ArtikelEingabe_OnCancelled()
        {
            // Clearing the selection also resets the entry through the setter.
            SelectedItemInArtikelList = null;

            SetFocusToDesiredIdentifier();
        }

        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // An entry with article key 0 whose number equals the storage place's name ends
            // counting instead of adding an article. For example, with a place named P1 and an
            // entry carrying number P1 and key 0, nothing is added and the done command runs if it
            // can.
            if (buchungArtikel.Artikel.Key == 0 && buchungArtikel.Artikel.Nummer == InventurDomain.LagerPlatz.Name)
            {
                DoneCommand.ExecuteIfCan();

                return;
            }

            // Adding changes the domain's list, and the CollectionChanged handler then rebuilds
            // the rows.
            InventurDomain.AddArtikel(new InventurWarenBuchungArtikel(buchungArtikel));

            ArtikelEingabe.Reset();

            SetFocusToDesiredIdentifier();

            UpdateDoneButtonTitle();

            SoundPlayService.PlaySound(SoundPlaySound.Ready);
        }

        private void UpdateInstruction()
        {
            // The place name is read with null-conditional access, so a missing domain or place
            // passes null to the text instead of throwing.
            Instruction = LocalizationProvider.Localize("Inventur_CountArtikel_Instruction", InventurDomain?.LagerPlatz?.Name);
        }

        private void EditSelectedItem()
        {
            EditSelectedWarenBuchungArtikelViewModel(SelectedItemInArtikelList);
        }

        private void EditSelectedWarenBuchungArtikelViewModel(WarenBuchungArtikelViewModel buchungArtikelViewModel)
        {
            // Without a selection the entry is cleared, so it does not keep showing the previous
            // article's values.
            if (buchungArtikelViewModel == null)
            {
                ArtikelEingabe.Reset();
                return;
            }

            ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikelViewModel.BuchungArtikel, false, true);
        }

        private void Done()
        {
            InventurDomain.SaveArtikel(true);
        }

        private void UpdateDoneButtonTitle()
        {
            // Stores the sum of all row quantities back into the domain, then picks one of three
            // titles: the empty title when there are no rows, the count alone when
            // SollMengeAufPlatz is negative, or the count shown against the target. For example,
            // rows of 2 and 3 with a target of 8 show 5 and 8; with a target of -1 only 5 is
            // shown.
            InventurDomain.CountedArtikel = ArtikelList.Sum(a => a.BuchungArtikel.ArtikelInfo.Menge);
            DoneButtonTitle = ArtikelList.Any() ? (InventurDomain.SollMengeAufPlatz < 0 ? LocalizationProvider.Localize("Inventur_CountArtikel_Done_Button_Title_NoSollMenge", InventurDomain.CountedArtikel) : LocalizationProvider.Localize("Inventur_CountArtikel_Done_Button_Title", InventurDomain.CountedArtikel, InventurDomain.SollMengeAufPlatz)) : LocalizationProvider.Localize("Inventur_CountArtikel_Done_Button_Title_Empty");
        }

        private void DeleteChanges()
        {
            // The flag is set before navigating, so the CanDisposeViewModel check that GoBack
            // triggers lets the page go.
            deleteUnsavedChanges = true;
            NavigationService.GoBack(1);
        }
    }
}
