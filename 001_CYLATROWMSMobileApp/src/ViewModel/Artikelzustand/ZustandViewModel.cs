/*
 * A preview entry for one condition in the selection list; the title is the condition's Name and
 * the details text is always empty.
 */
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class ZustandViewModel : PreviewModel<Zustand>
    {
        public ZustandViewModel(IBaseViewModelParams parameters, Zustand zustand) : base(parameters, zustand)
        {
        }

        protected override string GetDetails()
        {
            return string.Empty;
        }

        protected override string GetTitle()
        {
            return DefinedModel.Name;
        }
    }
}
