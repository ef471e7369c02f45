/*
 * Shows the conditions available for the article chosen earlier and writes the user's pick to
 * IArtikelzustandDomain.ArtikelZustand. The list request is keyed by the booking's article id at
 * construction and on Reset, and it is refreshed each time the page appears. After loading, the
 * article's current condition is removed from the list, and a single remaining entry is
 * preselected. Handlers are attached on appearing and detached on disappearing, so they only react
 * while the page is shown.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectZustandViewModel : PageViewModel
    {
        private readonly IArtikelzustandDomain artikelzustand;
        public SelectZustandViewModel(IPageViewModelParams parameters, IArtikelzustandDomain artikelzustand) : base(parameters)
        {
            this.artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));

            Title = LocalizationProvider.Localize("Artikelzustand_SelectZustand_Title");
            
            ZustandListViewModel = CreateSubViewModel<ZustandListView>();
            // With no booking or article, id 0 is requested.
            ZustandListViewModel.ServiceListRequest.ArtikelId = artikelzustand.CurrentWarenBuchung?.Artikel?.Key ?? 0;
            ZustandListViewModel.Title = LocalizationProvider.Localize("Artikelzustand_SelectZustandList_Title");
        }

        public ZustandListView ZustandListViewModel { get; set; }

        public override void Reset()
        {
            base.Reset();
            ZustandListViewModel.ServiceListRequest.ArtikelId = artikelzustand.CurrentWarenBuchung?.Artikel?.Key ?? 0;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The handlers are subscribed before Refresh so that this refresh's result reaches
            // them.
            ZustandListViewModel.ServiceListRequest.OnSucceeded += ServiceListRequestOnOnSucceeded;
            ZustandListViewModel.OnSelectedItemChanged += ZustandListViewModelOnOnSelectedItemChanged;
            ZustandListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ZustandListViewModel.ServiceListRequest.OnSucceeded -= ServiceListRequestOnOnSucceeded;
            ZustandListViewModel.OnSelectedItemChanged -= ZustandListViewModelOnOnSelectedItemChanged;
        }

        private void ServiceListRequestOnOnSucceeded()
        {
            var newItems = new List<ZustandViewModel>();

            foreach (var zu in ZustandListViewModel.Items)
            {
                // CurrentArtikel must be set here; an article without a condition compares against
                // 0. Example: a current key of 3 and loaded keys 1, 3 and 5 leave 1 and 5.
                if (zu.DefinedModel.Key != (artikelzustand.CurrentArtikel.ArtikelZustand?.Key ?? 0))
                {
                    newItems.Add(zu);
                }
            }

            ZustandListViewModel.SetItems(newItems);

            // With exactly one choice left it is selected for the user; with none, the list stays
            // empty.
            if (newItems.Count == 1)
            {
                ZustandListViewModel.SelectedItem = newItems[0];
            }
        }

        private void ZustandListViewModelOnOnSelectedItemChanged(ZustandViewModel selectedZustand)
        {
            if (selectedZustand != null)
            {
                artikelzustand.ArtikelZustand = selectedZustand.DefinedModel;
                // Clearing the selection after storing it lets the same entry be picked again, and
                // the null check makes the resulting change a no-op.
                ZustandListViewModel.SelectedItem = null;
            }
        }
    }
}
