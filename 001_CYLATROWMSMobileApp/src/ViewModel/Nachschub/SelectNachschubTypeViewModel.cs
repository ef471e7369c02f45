/*
 * Page listing three replenishment list types. It builds the list once, refreshes each entry's
 * count on later appearances and clears nachschub.UmlagerungsPlatz each time it appears. Picking
 * an entry passes its model to nachschub.SelectedNachschublisteType, after a confirmation if that
 * list is already being worked on, and then clears the selection.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class SelectNachschubTypeViewModel : PageViewModel
    {
        private readonly INachschub nachschub;
        private NachschublisteViewModel? selectedItem;

        public SelectNachschubTypeViewModel(IPageViewModelParams parameters, INachschub nachschub)
            : base(parameters)
        {
            this.nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));

            //Texte
            Title = LocalizationProvider.Localize("Nachschub_SelectNachschubType_Title");
            ListTitle = LocalizationProvider.Localize("Nachschub_SelectNachschubTypeList_Title");

            NachschublisteViewModel = new ObservableRangeCollection<NachschublisteViewModel>();
        }

        public string ListTitle { get; set; }

        public ObservableRangeCollection<NachschublisteViewModel> NachschublisteViewModel { get; }

        public NachschublisteViewModel? SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // OnSelectedItemChanged runs on every assignment, including null and an unchanged
                // value; null returns at once.
                Set(ref selectedItem, value);
                OnSelectedItemChanged();
            }
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            if (NachschublisteViewModel.Count == 0)
            {
                // The three entries are added only on the first appearance, in this fixed order.
                NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Model.Nachschubliste(MobileNachschublisteType.UnvollstaendigeArtikel, -1)));
                NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Model.Nachschubliste(MobileNachschublisteType.DynamischeNachschubliste, -1)));
                NachschublisteViewModel.Add(CreateViewModel<NachschublisteViewModel>(new Model.Nachschubliste(MobileNachschublisteType.StatischeNachschubliste, -1)));
            }
            else
            {
                // Later appearances keep the same entries and only ask each for a new count.
                foreach (NachschublisteViewModel item in NachschublisteViewModel)
                    item.RefreshAnzahl();
            }
            // The transfer place is cleared every time this page appears.
            nachschub.UmlagerungsPlatz = null;
        }

        private void OnSelectedItemChanged()
        {
            if (SelectedItem == null)
                return;

            if (SelectedItem.BereitsInBearbeitung)
            {
                // Accept continues with SelectNachschublisteType; cancel runs nothing, so the item
                // stays selected.
                AlertService.DisplayAlert(
                      LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Title"),
                      LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Text"),
                      LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Accept"),
                      SelectNachschublisteType,
                      LocalizationProvider.Localize("Nachschub_SelectNachschubType_InBearbeitungAlert_Cancel"), null);
            }
            else
            {
                SelectNachschublisteType();
            }
        }

        private void SelectNachschublisteType()
        {
            if (SelectedItem != null)
            {
                nachschub.SelectedNachschublisteType = SelectedItem.DefinedModel;
                // Clearing the selection goes back through the setter, which stops at the null
                // check.
                SelectedItem = null;
            }
        }
    }
}
