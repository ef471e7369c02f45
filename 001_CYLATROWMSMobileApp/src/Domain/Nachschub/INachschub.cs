/*
 * Extends ISammelUmlagerung for replenishment with a selected list type, the list of articles, the
 * current article and the moved quantity, plus NextArtikel to advance.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    public interface INachschub : ISammelUmlagerung, IDomainModel, INotifyPropertyChanged
    {
        Nachschubliste SelectedNachschublisteType { get; set; }
        /// <summary>
        /// Has no setter, so callers cannot assign the current article directly.
        /// </summary>
        ArtikelAufNachschubliste CurrendArtikel { get; }
        ObservableRangeCollection<ArtikelAufNachschubliste> Nachschubliste { get; set; }
        double UmgelagerteMenge { get; set; }
        void NextArtikel();
        void OverviewRequested();
    }
}
