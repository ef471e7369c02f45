/*
 * Lets the user choose a target warehouse from a service-loaded list and a booking mode, direct or
 * Streckenlager, then books the whole place into it through the shared ISammelUmlagerung. The
 * offered modes are cut down to the user's rights each time the page appears. The current Mode
 * drives the list filter, the check that rejects or redirects a selection, and the branch Buchen
 * takes. List event handlers are attached on appearing and detached on disappearing, and the list
 * is reloaded on every appearance. The Buchen command is enabled only while an item is selected
 * and is re-evaluated whenever Mode or the selection changes.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectLagerViewModel : Base.PageViewModel
    {
        #region constructors

        public SelectLagerViewModel(
            IPageViewModelParams parameters,
            ISammelUmlagerung sammelUmlagerung
        ) : base(parameters)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            // The list is created as a sub view model of this page; its items come from an
            // IGetAllWarenLagerServiceRequest.
            ListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<
                Model.WarenLager.UmlagerungsWarenLager,
                UmlagerungsWarenLagerViewModel,
                IGetAllWarenLagerServiceRequest>
            >();

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Title");
            ListViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_List_Title");
            BuchenButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Buchen_Button_Title");

            // The two texts are kept in fields because ModeIndex maps between positions and modes
            // by comparing list entries with these exact strings.
            direktUmlagernModeText = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Mode_DirektUmlagern");
            streckenlagerModeText = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Mode_Streckenlager");
            // Both modes are listed until OnAppearing trims the list to the user's rights.
            // ModeIndex maps positions to modes through the listed texts.
            Modes = new ObservableCollection<string>()
            {
                direktUmlagernModeText,
                streckenlagerModeText
            };
            // IsBuchenButtonEnabled only checks the selection, so callers must raise
            // OnCanExecuteChanged when the selection or Mode changes.
            BuchenCommand = CreateCommand(Buchen, IsBuchenButtonEnabled);
        }

        #endregion

        #region public properties

        public string BuchenButtonText { get; set; }

        public ZielLagerMode Mode
        {
            get => mode;
            // Filter update and command refresh run after Set on every assignment, so the list
            // view and button always match the mode just set.
            private set
            {
                Set(ref mode, value);
                UpdateItemFilter();
                BuchenCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Index into Modes for a picker binding, mapped through the texts currently listed.
        /// </summary>
        public int ModeIndex
        {
            // Returns -1 when the current mode's text is not listed, for example after UpdateModes
            // emptied Modes for a user with neither right.
            get => Modes.IndexOf(Mode == ZielLagerMode.DirektUmlagern ? direktUmlagernModeText : streckenlagerModeText);
            set
            {
                // Out-of-range values, such as -1 from a cleared picker, are ignored and leave
                // Mode as it was.
                if (value >= 0 && value < Modes.Count)
                {
                    // Any listed text other than the direct text maps to Streckenlager; with Modes
                    // holding only the Streckenlager text, index 0 gives Streckenlager.
                    Mode = Modes[value] == direktUmlagernModeText ? ZielLagerMode.DirektUmlagern : ZielLagerMode.Streckenlager;
                }
            }
        }

        public ObservableCollection<string> Modes { get; }

        public RelayCommand BuchenCommand { get; }

        public ServiceListRequestListViewModel<Model.WarenLager.UmlagerungsWarenLager, UmlagerungsWarenLagerViewModel, IGetAllWarenLagerServiceRequest> ListViewModel { get; set; }

        public ISammelUmlagerung SammelUmlagerung { get; }

        #endregion

        #region protected methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Modes and Mode are settled before the refresh, so the filter matches the mode when
            // the list loads.
            UpdateModes();

            // Subscribed here and removed in OnDisappearing, so repeated appearances do not stack
            // handlers.
            ListViewModel.OnSelectedItemChanged += ListViewModel_OnSelectedItemChanged;

            // Load failures of the list request are routed to the page's exception handler.
            ListViewModel.ServiceListRequest.OnThrewException += ExceptionHandler.HandleException;

            ListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ListViewModel.OnSelectedItemChanged -= ListViewModel_OnSelectedItemChanged;

            ListViewModel.ServiceListRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        #endregion

        #region private methods

        /// <summary>
        /// The correction is queued on the main thread, while the command state is refreshed at
        /// once, also for valid selections.
        /// </summary>
        private void ListViewModel_OnSelectedItemChanged(UmlagerungsWarenLagerViewModel viewModel)
        {
            if (!IsUmlagerungsWarenLagerViewModelValidSelection(viewModel))
            {
                // If the correction assigns null, it ends there, because HandleInvalid does
                // nothing for a null view model.
                MainThreadDispatcher.Invoke(() => HandleInvalidUmlagerungsWarenLagerViewModelSelection(viewModel));
            }

            BuchenCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// A selection is valid when it has a warehouse that the current mode allows: direct mode
        /// rejects WMS warehouses, Streckenlager rejects goods-receipt entries, and any other mode
        /// accepts every warehouse.
        /// </summary>
        private bool IsUmlagerungsWarenLagerViewModelValidSelection(UmlagerungsWarenLagerViewModel viewModel)
        {
            var warenLager = viewModel?.WarenLager;
            if (warenLager == null)
            {
                return false;
            }

            if (Mode == ZielLagerMode.DirektUmlagern && warenLager.IsWmsLager)
            {
                return false;
            }

            if (Mode == ZielLagerMode.Streckenlager && warenLager.IsWmsLagerWareneingang)
            {
                return false;
            }

            return true;
        }

        private void HandleInvalidUmlagerungsWarenLagerViewModelSelection(UmlagerungsWarenLagerViewModel viewModel)
        {
            // In direct mode a WMS warehouse is swapped for its goods-receipt entry; any other
            // invalid selection is cleared, and a null selection is left as it is.
            if (Mode == ZielLagerMode.DirektUmlagern &&
                viewModel?.WarenLager?.IsWmsLager == true)
            {
                ListViewModel.SelectedItem = GetFirstWarenEingangViewModelForWmsLager(viewModel.WarenLager);
            }
            else if (viewModel != null)
            {
                ListViewModel.SelectedItem = null;
            }
        }

        private UmlagerungsWarenLagerViewModel GetFirstWarenEingangViewModelForWmsLager(Model.WarenLager.UmlagerungsWarenLager warenLager)
        {
            // Only FilteredItems is searched, and the match needs the same WarenLagerKey plus the
            // goods-receipt flag; with no match the selection becomes null.
            return ListViewModel.FilteredItems.FirstOrDefault(vm => vm.WarenLager.WarenLagerKey == warenLager.WarenLagerKey
                && vm.WarenLager.IsWmsLagerWareneingang);
        }

        private void Buchen()
        {
            // Without a selected warehouse the command does nothing, even if it was triggered
            // while enabled.
            var warenLager = ListViewModel.SelectedItem?.WarenLager;
            if (warenLager == null)
            {
                return;
            }

            switch (Mode)
            {
                case ZielLagerMode.DirektUmlagern:
                    DirektUmlagern(warenLager);
                    break;
                case ZielLagerMode.Streckenlager:
                    InStreckenlagerUmlagern(warenLager);
                    break;
            }
        }

        private void DirektUmlagern(Model.WarenLager.UmlagerungsWarenLager warenLager)
        {
            // The goods-receipt check comes first, so an entry that carries both flags books
            // directly onto a place built from its WarenLagerPlatzKey and Name.
            if (warenLager.IsWmsLagerWareneingang)
            {
                WarenLagerPlatz direktUmlagerungPlatz = new()
                {
                    Key = warenLager.WarenLagerPlatzKey,
                    Name = warenLager.Name
                };
                SammelUmlagerung.KomplettenPlatzDirektAufZielPlatzUmlagern(direktUmlagerungPlatz);
            }
            else if (!warenLager.IsWmsLager)
            {
                SammelUmlagerung.KomplettenPlatzInLagerUmlagern(warenLager, LagerWarenBuchungMode.Direkt);
            }
        }

        private void InStreckenlagerUmlagern(Model.WarenLager.UmlagerungsWarenLager warenLager)
        {
            // No flag check here: goods-receipt entries are already hidden by the filter and
            // rejected as a selection in this mode.
            SammelUmlagerung.KomplettenPlatzInLagerUmlagern(warenLager, LagerWarenBuchungMode.Streckenlager);
        }

        private bool IsBuchenButtonEnabled()
        {
            return ListViewModel.SelectedItem != null;
        }

        private void UpdateItemFilter()
        {
            switch (Mode)
            {
                case ZielLagerMode.DirektUmlagern:
                    // A null filter shows every warehouse, including goods-receipt entries needed
                    // for direct booking.
                    ListViewModel.ItemFilter = null;
                    break;
                case ZielLagerMode.Streckenlager:
                    ListViewModel.ItemFilter = i => !i.WarenLager.IsWmsLagerWareneingang;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds Modes from the two rights; with both rights the list is rebuilt only when it
        /// does not already hold two entries, so a mode the user picked survives repeated
        /// appearances, while a single right always rebuilds the list and forces its mode.
        /// </summary>
        private void UpdateModes()
        {
            var userState = UserStateViewModel.UserState;

            var useDirektUmlagernMode = userState.HasRight(CYLATRO.WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungLagerDirekt);
            var useZielLagerMode = userState.HasRight(CYLATRO.WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungLagerStrecke);

            if (useDirektUmlagernMode && useZielLagerMode)
            {
                if (Modes.Count != 2)
                {
                    Modes.Clear();
                    Modes.Add(direktUmlagernModeText);
                    Modes.Add(streckenlagerModeText);
                    // After a rebuild with both rights, direct mode is the starting mode.
                    Mode = ZielLagerMode.DirektUmlagern;
                }
            }
            else
            {
                if (useDirektUmlagernMode)
                {
                    Modes.Clear();
                    Modes.Add(direktUmlagernModeText);
                    Mode = ZielLagerMode.DirektUmlagern;
                }
                else if (useZielLagerMode)
                {
                    Modes.Clear();
                    Modes.Add(streckenlagerModeText);
                    Mode = ZielLagerMode.Streckenlager;
                }
                else
                {
                    // With neither right Mode keeps its last value, so ModeIndex reports -1 and
                    // Buchen still branches on that value.
                    Modes.Clear();
                }
            }
        }

        #endregion

        #region fields

        private readonly string direktUmlagernModeText;
        private readonly string streckenlagerModeText;

        /// <summary>
        /// Backing field for Mode; it starts at the enum default until UpdateModes or ModeIndex
        /// assigns a mode.
        /// </summary>
        private ZielLagerMode mode;

        #endregion
    }
}
