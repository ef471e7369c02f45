/*
 * Contract for entering an article: its number, comment, charge, an optional Mhd and a double
 * Menge, plus commands, titles and visibility flags for the fields. It extends
 * INotifyPropertyChanged, so even get-only members may change and report that through
 * PropertyChanged.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public interface IArtikelEingabeViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A handler receives the non-distinct Artikel candidates plus an Action&lt;Artikel&gt;
        /// that it can call with one of them.
        /// </summary>
        event Action<IEnumerable<Artikel>, Action<Artikel>> OnStoppedDueToNotDistinctArtikel;

        string ArtikelNummer { get; set; }

        string Comment { get; set; }

        string Charge { get; set; }

        /// <summary>
        /// Nullable, so an entry without an Mhd is null rather than a placeholder date.
        /// </summary>
        DateTime? Mhd { get; set; }

        string MengeTitle { get; }

        double Menge { get; set; }

        RelayCommand DeleteCommand { get; }

        bool AreEditControlsVisible { get; }

        string DeleteButtonText { get; }

        string CancelButtonText { get; }

        RelayCommand CancelCommand { get; }

        MengenEingabeViewModel MengenEingabeViewModel { get; }

        bool IsCommentVisible { get; }

        string CommentTitle { get; }

        RelayCommand SubmitArtikelCommand { get; }

        string MhdChargeCombinationTitle { get; }

        List<MhdChargeCombinationViewModel<Model.Artikel.ArtikelAufWarenLagerPlatzItem>> ValidMhdChargeCombinationViewModels { get; }

        MhdChargeCombinationViewModel<Model.Artikel.ArtikelAufWarenLagerPlatzItem> SelectedMhdChargeCombination { get; set; }

        bool IsMhdChargeCombinationPickerVisible { get; }

        bool IsChargeVisible { get; }

        string ChargeTitle { get; }

        bool IsMhdVisible { get; }

        string MhdTitle { get; }

        string MhdText { get; }

        string MhdPlaceholder { get; }


        bool IsVisible { get; }
    }
}
