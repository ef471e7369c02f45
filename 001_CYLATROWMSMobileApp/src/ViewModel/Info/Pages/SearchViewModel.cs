/*
 * Info search page: the user picks what to look for (Artikel, Box or Lagerplatz) and how to match
 * it (Gleich or Enthaelt), types or scans a keyword, and the page starts the matching service
 * request. Results come back through request events. A single article, a box or a storage place is
 * handed to InfoDomain, while article lists fill ArtikelListViewModel, where a tap also reports to
 * InfoDomain. Typing in Artikel/Gleich mode submits on its own after a 2 second pause, driven by a
 * cancellable delay that the setter, the submit method and page disappearance all share. Event
 * handlers are attached only while the page is shown.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class SearchViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Shared id for the progress dialog shown while any of the three single-result lookups
        /// runs; Show and Dismiss must use the same id.
        /// </summary>
        private const string ProgressDialogId = "InformationController";

        /// <summary>
        /// Source for the pending delayed submit. It is replaced on every keystroke in auto mode
        /// and cancelled on submit and when the page disappears, so at most one delayed submit is
        /// waiting.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationToken;

        private string searchKeyWord;

        private EnumPickerType<SearchTypeId> selectedSearchType;

        #endregion

        #region Constructors

        public SearchViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain, IFindArtikelByArtikelSpeicherServiceRequest<Artikel> findArtikelByArtikelSpeicherServiceRequest,
            IFindBoxByName findBoxByName, ILagerPlatzServiceRequest lagerPlatzServiceRequest, ISearchTypeIdFormatter searchTypeIdFormatter, ISearchOptionIdFormatter searchTypeOptionFormatter)
            : base(parameters)
        {
            if (searchTypeIdFormatter == null)
            {
                throw new ArgumentNullException(nameof(searchTypeIdFormatter));
            }

            if (searchTypeOptionFormatter == null)
            {
                throw new ArgumentNullException(nameof(searchTypeOptionFormatter));
            }

            InfoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            FindBoxByName = findBoxByName ?? throw new ArgumentNullException(nameof(findBoxByName));
            LagerPlatzServiceRequest = lagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(lagerPlatzServiceRequest));
            FindArtikelByArtikelSpeicherServiceRequest = findArtikelByArtikelSpeicherServiceRequest ?? throw new ArgumentNullException(nameof(findArtikelByArtikelSpeicherServiceRequest));

            lagerPlatzServiceRequest.CheckActive = false;

            Title = LocalizationProvider.Localize("Info_Title", Array.Empty<object>());
            SearchTitle = LocalizationProvider.Localize("Info_Search_Title", Array.Empty<object>());
            SubmitButtonText = LocalizationProvider.Localize("Info_Search_Submit_Button_Title", Array.Empty<object>());


            DesiredFocusIdentifier = nameof(SearchKeyWord);
            SubmitSearchKeyWordCommand = this.CreateCommand(SubmitSearchKeyWord, IsSubmitSearchKeyWordCommandButtonEnabled);

            // The list must exist before SelectedSearchType is assigned below, because that setter
            // clears the list.
            ArtikelListViewModel = this.CreateSubViewModel<ArtikelListViewModel>();

            SearchTypes = new ObservableCollection<EnumPickerType<SearchTypeId>>
            {
                new EnumPickerType<SearchTypeId>(SearchTypeId.Artikel, searchTypeIdFormatter),
                new EnumPickerType<SearchTypeId>(SearchTypeId.Box, searchTypeIdFormatter),
                new EnumPickerType<SearchTypeId>(SearchTypeId.Lagerplatz, searchTypeIdFormatter)
            };

            SelectedSearchType = SearchTypes[0];

            SearchOptionen = new ObservableCollection<EnumPickerType<SearchOptionId>>
            {
                new EnumPickerType<SearchOptionId>(SearchOptionId.Gleich, searchTypeOptionFormatter),
                new EnumPickerType<SearchOptionId>(SearchOptionId.Enthaelt, searchTypeOptionFormatter)
            };
            // With Artikel and Gleich as the defaults, typing on a fresh page triggers the delayed
            // auto-search.
            SelectedSearchOption = SearchOptionen[0];
        }

        #endregion

        #region Properties

        public IFindBoxByName FindBoxByName { get; }

        public ILagerPlatzServiceRequest LagerPlatzServiceRequest { get; }

        public IFindArtikelByArtikelSpeicherServiceRequest<Artikel> FindArtikelByArtikelSpeicherServiceRequest { get; }

        public string SearchKeyWord
        {
            get
            {
                return searchKeyWord;
            }

            set
            {
                // An unchanged value does nothing, so reassigning the same text neither
                // re-evaluates the button nor restarts the delay.
                if (!Set(ref searchKeyWord, value))
                {
                    return;
                }

                SubmitSearchKeyWordCommand.OnCanExecuteChanged();

                // Only the exact article match submits on its own. Each change restarts the 2
                // second wait, so typing A, AB, ABC quickly gives one search for ABC two seconds
                // after the last keystroke. Other types and options wait for the submit button or
                // a scan.
                if (SelectedSearchType.Id == SearchTypeId.Artikel && SelectedSearchOption.Id == SearchOptionId.Gleich)
                {
                    SubmitSearchFromKeyboard();
                }
            }
        }

        public ArtikelListViewModel ArtikelListViewModel { get; }

        public IInfoDomain InfoDomain { get; }

        public string SearchTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public RelayCommand SubmitSearchKeyWordCommand { get; }

        public ObservableCollection<EnumPickerType<SearchTypeId>> SearchTypes { get; }

        public EnumPickerType<SearchTypeId> SelectedSearchType
        {
            get { return selectedSearchType; }
            set
            {
                // Switching the search type drops results from the previous type, since the list
                // rows are always articles.
                if (Set(ref selectedSearchType, value))
                {
                    ArtikelListViewModel.SetItems(new System.Collections.Generic.List<ArtikelPreviewModel<Artikel>>());
                }
            }
        }

        public ObservableCollection<EnumPickerType<SearchOptionId>> SearchOptionen { get; }

        /// <summary>
        /// Unlike SelectedSearchType, changing the option keeps the current list and raises no
        /// change notice of its own.
        /// </summary>
        public EnumPickerType<SearchOptionId> SelectedSearchOption { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Drives the submit button through the command's can-execute check; input made only of
        /// whitespace counts as empty.
        /// </summary>
        public bool IsSubmitSearchKeyWordCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(SearchKeyWord))
            {
                return false;
            }

            return true;
        }

        public override void Reset()
        {
            base.Reset();
            // Clearing through the property refreshes the button state. If the keyword was not
            // empty and the mode is Artikel/Gleich, it also schedules a delayed submit, which then
            // finds an empty keyword and does nothing.
            SearchKeyWord = string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Every handler attached here is detached in OnDisappearing. Adding one without its
            // removal would make it fire twice after the page appears again, because the same
            // delegate would be added once more.
            ArtikelListViewModel.OnSelectedItemChanged += ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnSucceeded += ArtikelListViewModelServiceRequestOnOnSucceeded;
            // Errors from all four requests go to the shared exception handler; only the three
            // single-result lookups drive the progress dialog.
            ArtikelListViewModel.ServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            FindArtikelByArtikelSpeicherServiceRequest.OnSucceeded += FindArtikelByArtikelSpeicherServiceRequest_OnSucceeded;
            FindArtikelByArtikelSpeicherServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            FindArtikelByArtikelSpeicherServiceRequest.OnIsRefreshingChanged += OnIsRefreshingChanged;


            FindBoxByName.OnSucceeded += FindBoxByNameOnSucceeded;
            FindBoxByName.OnThrewException += ExceptionHandler.HandleException;
            FindBoxByName.OnIsRefreshingChanged += OnIsRefreshingChanged;

            LagerPlatzServiceRequest.OnSucceeded += LagerPlatzServiceRequestOnSucceeded;
            LagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            LagerPlatzServiceRequest.OnIsRefreshingChanged += OnIsRefreshingChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Stops a pending delayed submit so that no search starts for a page that is no longer
            // shown.
            cancellationToken?.Cancel();

            ArtikelListViewModel.OnSelectedItemChanged -= ArtikelListViewModelOnOnSelectedItemChanged;

            ArtikelListViewModel.ServiceRequest.OnSucceeded -= ArtikelListViewModelServiceRequestOnOnSucceeded;
            ArtikelListViewModel.ServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            FindArtikelByArtikelSpeicherServiceRequest.OnSucceeded -= FindArtikelByArtikelSpeicherServiceRequest_OnSucceeded;
            FindArtikelByArtikelSpeicherServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            FindArtikelByArtikelSpeicherServiceRequest.OnIsRefreshingChanged -= OnIsRefreshingChanged;

            FindBoxByName.OnSucceeded -= FindBoxByNameOnSucceeded;
            FindBoxByName.OnThrewException -= ExceptionHandler.HandleException;
            FindBoxByName.OnIsRefreshingChanged -= OnIsRefreshingChanged;

            LagerPlatzServiceRequest.OnSucceeded -= LagerPlatzServiceRequestOnSucceeded;
            LagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            LagerPlatzServiceRequest.OnIsRefreshingChanged -= OnIsRefreshingChanged;
        }

        /// <summary>
        /// Scanner input submits whatever type and option are selected, unlike typing, which
        /// submits on its own only in Artikel/Gleich mode.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Writes the field directly to bypass the setter's 2 second delay, so a scanned code
            // is searched at once. The view and the submit command are still notified.
            searchKeyWord = input;
            OnPropertyChanged(nameof(SearchKeyWord));
            SubmitSearchKeyWordCommand.OnCanExecuteChanged();
            SubmitSearchKeyWordCommand.ExecuteIfCan();
        }

        /// <summary>
        /// Shared by the three lookups: a true value shows the progress dialog under
        /// ProgressDialogId, and false dismisses it.
        /// </summary>
        private void OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void FindArtikelByArtikelSpeicherServiceRequest_OnSucceeded()
        {
            // A null or empty result leaves the current list as it is. A single article is
            // reported to InfoDomain at once and is still listed; several articles are only listed
            // for the user to pick.
            var boxes = FindArtikelByArtikelSpeicherServiceRequest.ArtikelList;
            if (boxes != null && boxes.Count > 0)
            {
                if (boxes.Count == 1)
                {
                    InfoDomain.OnArtikelSelected(boxes[0]);
                }

                var newItems = new System.Collections.Generic.List<ArtikelPreviewModel<Artikel>>();

                foreach (var box in boxes)
                {
                    newItems.Add(this.CreateViewModel<ArtikelPreviewModel<Artikel>>(box));
                }
                ArtikelListViewModel.SetItems(newItems);
            }
        }

        private void ArtikelListViewModelServiceRequestOnOnSucceeded()
        {
            // Reads Items when the list request reports success. Exactly one row counts as a
            // direct hit, while zero or many rows leave the choice to the user.
            if (ArtikelListViewModel.Items.Count == 1)
            {
                InfoDomain.OnArtikelSelected(ArtikelListViewModel.Items[0].DefinedModel);
            }
        }

        private void ArtikelListViewModelOnOnSelectedItemChanged(ArtikelPreviewModel<Artikel> obj)
        {
            // The null guard skips cleared selections, including the one made below. Resetting
            // SelectedItem lets the same row be tapped again.
            if (obj != null)
            {
                InfoDomain.OnArtikelSelected(obj.DefinedModel);
                ArtikelListViewModel.SelectedItem = null;
            }
        }

        /// <summary>
        /// Box and Lagerplatz hits clear the article list before the domain is notified.
        /// OnLagerplatzSelected is invoked null-conditionally, so with no handler the result is
        /// dropped.
        /// </summary>
        private void LagerPlatzServiceRequestOnSucceeded()
        {
            WarenLagerPlatz warenLagerPlatz = LagerPlatzServiceRequest.Result;
            ArtikelListViewModel.SetItems(new System.Collections.Generic.List<ArtikelPreviewModel<Artikel>>());
            InfoDomain.OnLagerplatzSelected?.Invoke(warenLagerPlatz);
        }
        private void FindBoxByNameOnSucceeded()
        {
            BoxPlatz box = FindBoxByName.Result;
            ArtikelListViewModel.SetItems(new System.Collections.Generic.List<ArtikelPreviewModel<Artikel>>());
            InfoDomain.OnBoxSelected(box);
        }

        private void SubmitSearchFromKeyboard()
        {
            // Cancelling the previous source aborts its delay, so only the timer from the newest
            // keystroke can submit.
            cancellationToken?.Cancel();

            cancellationToken = new System.Threading.CancellationTokenSource();

            // The continuation gets the same token, so it is skipped once cancelled. If it does
            // run after the page has gone, a false HasAppearance stops the submit.
            Task.Delay(2000, cancellationToken.Token).ContinueWith
            (_ =>
            {
                if (!HasAppearance)
                {
                    return;
                }

                SubmitSearchKeyWordCommand.ExecuteIfCan();
            },
            cancellationToken.Token
            );
        }

        private void SubmitSearchKeyWord()
        {
            // Keywords made only of whitespace are ignored here too, which covers calls from the
            // delayed timer and from scanner input.
            if (!string.IsNullOrWhiteSpace(SearchKeyWord))
            {
                // A manual or scanned submit cancels a pending timer, so the same search does not
                // run again two seconds later.
                cancellationToken?.Cancel();

                switch (SelectedSearchType.Id)
                {
                    case SearchTypeId.Artikel:
                        // Both article requests get the keyword only when the list request has
                        // this interface; the option check below then decides which one runs.
                        var searchKeyWordRequest = ArtikelListViewModel.ServiceRequest as IFindArtikelByKeywordServiceListRequest;
                        if (searchKeyWordRequest != null)
                        {
                            searchKeyWordRequest.SearchKeyword = SearchKeyWord;
                            FindArtikelByArtikelSpeicherServiceRequest.SearchKeyword = SearchKeyWord;
                        }

                        // Suche nach Artikel Nr. nach "FindArtikelByArtikelSpeicherServiceRequest", da hier sicher nur ein Wert 
                        // zurück kommt, weil die Artikel Nr. hier eindeutig ist.
                        if (SelectedSearchOption.Id == SearchOptionId.Gleich)
                        {
                            FindArtikelByArtikelSpeicherServiceRequest.Refresh();
                        }
                        else // Nach "ArtikelListViewModel" suchen, um weitere Artikel zu finden, die evtl. über jene Suche nicht gefunden werden, weil das Suchergebnisse nicht eindeutig ist.
                        {
                            ArtikelListViewModel.Refresh();
                        }
                        break;
                    case SearchTypeId.Box:
                        // Box and Lagerplatz searches always match by name through their own
                        // requests, whatever SelectedSearchOption says.
                        FindBoxByName.BoxName = SearchKeyWord;
                        FindBoxByName.Refresh();
                        break;
                    case SearchTypeId.Lagerplatz:
                        LagerPlatzServiceRequest.Name = SearchKeyWord;
                        LagerPlatzServiceRequest.Refresh();
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
