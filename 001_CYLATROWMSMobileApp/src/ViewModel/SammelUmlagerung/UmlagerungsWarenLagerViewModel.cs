/*
 * Wraps an UmlagerungsWarenLager for display, showing its Name as Text and its Kuerzel as
 * DetailText.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class UmlagerungsWarenLagerViewModel : BaseViewModel
    {
        public UmlagerungsWarenLagerViewModel(IBaseViewModelParams parameters, UmlagerungsWarenLager warenLager) : base(parameters)
        {
            WarenLager = warenLager ?? throw new ArgumentNullException(nameof(warenLager));
            Model = warenLager;

            // Text and DetailText are copied once, so later changes to WarenLager do not update
            // them.
            Text = warenLager.Name;
            DetailText = warenLager.Kuerzel;
        }

        public string Text { get; }
        public string DetailText { get; }
        public UmlagerungsWarenLager WarenLager { get; set; }
    }
}
