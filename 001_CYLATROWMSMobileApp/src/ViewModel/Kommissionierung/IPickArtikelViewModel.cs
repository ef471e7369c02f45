/*
 * Contract for picking one article: place, barcode, number, name and quantity text, buttons with
 * titles and commands, and a progress text. It also exposes nested view models for quantity
 * confirmation, article entry and the article image.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;


using ObservableRangeCollection = CYLATRO.WMS.MobileApp.Model.ObservableRangeCollection<CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel>;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public interface IPickArtikelViewModel
    {
        ObservableRangeCollection AdditionalInfoViews { get; }

        CYLATRO.WMS.MobileApp.ViewModel.Generic.ArtikelImageViewModel ArtikelImageViewModel { get; set; }

        MengenBestaetigungViewModel MengenBestaetigung { get; }
        
        string LagerPlatz { get; }

        string ArtikelBarcode { get; }

        string ArtikelNummer { get; }

        string ArtikelName { get; }

        /// <summary>
        /// Typed as string here, unlike the double Menge on IArtikelEingabeViewModel.
        /// </summary>
        string Menge { get; }

        bool IsMengeBestaetigungspflichtig { get; }

        string EmptyButtonTitle { get; }

        string SkipButtonTitle { get; }

        string OverviewButtonTitle { get; }

        string BoxenButtonTitle { get; }

        bool IsBoxenButtonVisible { get; }

        /// <summary>
        /// Settable, unlike the other visibility flags in this contract.
        /// </summary>
        bool EmptyButtonVisible { get; set; }

        RelayCommand EmptyCommand { get; }

        RelayCommand SkipCommand { get; }

        RelayCommand OverviewCommand { get; }

        RelayCommand BoxenCommand { get; }

        RelayCommand ArtikelInfoCommand { get; }

        RelayCommand LagerPlatzInfoCommand { get; }

        string ProgressText { get; }

        IArtikelEingabeViewModel ArtikelEingabeViewModel { get; }
    }
}
