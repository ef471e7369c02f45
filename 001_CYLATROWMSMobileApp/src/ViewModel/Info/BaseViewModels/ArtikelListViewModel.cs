/*
 * Article result list for the info search: its service request finds articles by keyword, and each
 * result is shown as an ArtikelPreviewModel.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class ArtikelListViewModel : ServiceListRequestListViewModel<Artikel, ArtikelPreviewModel<Artikel>, IFindArtikelByKeywordServiceListRequest>
    {
        #region Constructors

        public ArtikelListViewModel(IBaseViewModelParams parameters, IFindArtikelByKeywordServiceListRequest serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public entry for callers outside the class, such as the search page filling or clearing
        /// the list. It always passes false as the base's second argument.
        /// </summary>
        public void SetItems(List<ArtikelPreviewModel<Artikel>> newItems)
        {
            base.SetItems(newItems, false);
        }


        protected override bool IsListenToItemPropertyChangesEnabled()
        {
            return true;
        }

        #endregion
    }
}
