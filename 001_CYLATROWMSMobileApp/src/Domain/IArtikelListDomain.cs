/*
 * Declares a generic list of booking lines for article flows, with events for selection, serial
 * number entry and quantity changes. TArtikel must derive from Artikel, and TArtikelInfo must
 * derive from WarenBuchungArtikelInfoWithArtikelKey and have a public parameterless constructor,
 * so an implementation can write new TArtikelInfo().
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    using System;

    public interface IArtikelListDomain<TArtikel, TArtikelInfo>
        where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        event Action OnArtikelSelected;
        event Action OnSeriennummernEntered;
        /// <summary>
        /// Passes a double quantity together with the affected line.
        /// </summary>
        event Action<double, WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnMengeChanged;

        /// <summary>
        /// Being an ObservableCollection, it raises change notifications when lines are added or
        /// removed, so bound lists update.
        /// </summary>
        ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>> Artikel { get; }

        WarenBuchungArtikel<TArtikel, TArtikelInfo> ArtikelInProcess { get; }
        void SetFirstArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        void AddArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        /// <summary>
        /// Takes the line already in the list as a reference and a separate line that carries the
        /// new data.
        /// </summary>
        void UpdateArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData);
        void DeleteArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        /// <summary>
        /// Overloaded to search either by a whole booking line or by the bare article.
        /// </summary>
        bool ContainsArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        bool ContainsArtikel(TArtikel artikel);
        void AddMengeToArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);
        void SeriennummernEntered();
    }
}
