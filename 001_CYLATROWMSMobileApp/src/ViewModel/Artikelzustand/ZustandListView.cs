/*
 * A list of condition view models loaded through IFindZustandByArtikel, with a public SetItems so
 * SelectZustandViewModel can swap in a filtered list.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class ZustandListView : ServiceListRequestListViewModel<Zustand, ZustandViewModel, IFindZustandByArtikel>
    {
        public ZustandListView(IBaseViewModelParams parameters, IFindZustandByArtikel serviceListRequest) : base(parameters, serviceListRequest)
        {
        }

        public void SetItems(List<ZustandViewModel> newItems)
        {
            // Forwards to the protected base overload with its flag fixed to false.
            base.SetItems(newItems, false);
        }
    }
}
