/*
 * Exposes an IArtikelEingabeViewModel and a MengenEingabeViewModel; the IArtikelEingabeViewModel
 * contract declares a MengenEingabeViewModel property of its own.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public interface ISelectLagerPlatzForArtikelListViewModel
    {
        IArtikelEingabeViewModel ArtikelEingabeViewModel { get; }

        MengenEingabeViewModel MengenEingabeViewModel { get; }
    }
}
