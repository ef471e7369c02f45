/*
 * Keeps an ordered, observable list of booking items and offers operations to replace, add,
 * update, delete and top up their quantities. Each change that sets or raises a quantity goes
 * through the virtual CheckArtikel hook, which receives the quantity to check and a continuation
 * that makes the change, so a subclass can validate first; deletion bypasses the hook. Lookup and
 * deletion match entries by EqualsWarenBuchungArtikel. Protected helpers apply server results by
 * list index, setting error texts and removing booked items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class ArtikelListDomain<TArtikel, TArtikelInfo> : DomainModel, IArtikelListDomain<TArtikel, TArtikelInfo> 
        where TArtikel : Artikel 
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private readonly ILocalizationProvider localizationProvider;

        public event System.Action OnArtikelSelected;
        public event System.Action OnSeriennummernEntered;
        /// <summary>
        /// Raised after AddMengeToArtikel with the new total of the listed entry and the incoming
        /// item whose quantity was added, not the list instance.
        /// </summary>
        public event System.Action<double, WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnMengeChanged;

        public ArtikelListDomain(ILocalizationProvider localizationProvider)
        {
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            Artikel = new ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>>();
        }

        /// <summary>
        /// The most recently added item, or null when the list is empty; after SetFirstArtikel it
        /// is the only item.
        /// </summary>
        public WarenBuchungArtikel<TArtikel, TArtikelInfo> ArtikelInProcess => Artikel.LastOrDefault();

        public ObservableCollection<WarenBuchungArtikel<TArtikel, TArtikelInfo>> Artikel { get; }

        /// <summary>
        /// Replaces the whole list with this one item and raises OnArtikelSelected, but only once
        /// CheckArtikel runs the continuation; otherwise the list stays as it was.
        /// </summary>
        public virtual void SetFirstArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            CheckArtikel(buchungArtikel.ArtikelInfo.Menge, buchungArtikel.Artikel, () =>
            {
                SetFirstArtikelInternal(buchungArtikel);
            });
        }

        /// <summary>
        /// Appends without looking for an equal entry, so the same item can appear twice;
        /// AddMengeToArtikel is the operation that merges a quantity into an existing entry.
        /// </summary>
        public void AddArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            CheckArtikel(buchungArtikel.ArtikelInfo.Menge, buchungArtikel.Artikel, () =>
            {
                AddArtikelInternal(buchungArtikel);
            });
        }

        public void UpdateArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData)
        {
            // The reference must be the list's own instance by the collection's equality, because
            // its ArtikelInfo is changed in place; otherwise this throws before any check runs.
            if(!Artikel.Contains(referenceArtikel))
            {
                throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));
            }

            CheckArtikel(artikelWithUpdatedData.ArtikelInfo.Menge, referenceArtikel.Artikel, () =>
            {
                UpdateArtikelInternal(referenceArtikel, artikelWithUpdatedData);
            });
        }

        public void DeleteArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            DeleteArtikelInternal(buchungArtikel);
        }

        public bool ContainsArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            return Artikel.Any(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
        }

        public bool ContainsArtikel(TArtikel artikel)
        {
            return Artikel.Any(a => Equals(a.Artikel, artikel));
        }

        public void AddMengeToArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var artikelInList = FindArtikelInList(buchungArtikel);
            double mengeExisting = artikelInList.ArtikelInfo.Menge;
            // The check receives the resulting total, not the added amount: with 5 in the list and
            // 3 added, CheckArtikel sees 8.
            double newMenge = mengeExisting + buchungArtikel.ArtikelInfo.Menge;

            CheckArtikel(newMenge, buchungArtikel.Artikel, () =>
            {
                AddMengeToArtikelInternal(buchungArtikel);
            });
        }

        public void SeriennummernEntered()
        {
            OnSeriennummernEntered?.Invoke();
        }

        /// <summary>
        /// Base implementation runs the continuation at once; an override decides whether and when
        /// the change happens, and not calling it leaves the list unchanged.
        /// </summary>
        protected virtual void CheckArtikel(double neueMenge, TArtikel artikel, Action continueAction)
        {
            continueAction();
        }

        /// <summary>
        /// Maps server errors to items by list index, so the list must still be in the order the
        /// server saw; indices at or beyond the count are ignored, and a null list does nothing.
        /// </summary>
        protected void SetErrorTextToArticlesWithErrors(List<ArtikelError> fehlerBeiArtikelEingabe)
        {
            if (fehlerBeiArtikelEingabe == null)
            {
                return;
            }

            foreach (ArtikelError fehler in fehlerBeiArtikelEingabe)
            {
                if (fehler.ListIndex < Artikel.Count)
                {
                    Artikel[fehler.ListIndex].ErrorText = localizationProvider.LocalizeServerWithDefault(fehler.ErrorRessource, fehler.ErrorText);
                }
            }
        }

        /// <summary>
        /// Items are collected first and removed afterwards because removing while reading by index
        /// would shift positions: with [A, B, C] and indices 0 and 1, removing A first would make
        /// index 1 point to C instead of B.
        /// </summary>
        protected void DeleteArticlesWithEinlagerungSuccessful(List<EinlagerungSuccesfull> erfolgreichGebucht)
        {
            List<WarenBuchungArtikel<TArtikel, TArtikelInfo>> articlesToDelete = new List<WarenBuchungArtikel<TArtikel, TArtikelInfo>>();
            if (erfolgreichGebucht != null)
            {
                foreach (EinlagerungSuccesfull success in erfolgreichGebucht)
                {
                    if (success.ListIndex < Artikel.Count)
                    {
                        var foundArticle = Artikel[success.ListIndex];
                        articlesToDelete.Add(foundArticle);
                    }
                }
            }

            foreach (var article in articlesToDelete)
            {
                DeleteArtikelInternal(article);
            }
        }

        private void SetFirstArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            Artikel.Clear();

            AddArtikelInternal(buchungArtikel);
            OnArtikelSelected?.Invoke();
        }

        private void AddArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            Artikel.Add(buchungArtikel);
        }

        private void UpdateArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> referenceArtikel, WarenBuchungArtikel<TArtikel, TArtikelInfo> artikelWithUpdatedData)
        {
            if (!Artikel.Contains(referenceArtikel))
            {
                throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));
            }

            // Only Charge, Mhd and Menge are copied; the listed instance keeps its identity and
            // all other fields.
            referenceArtikel.ArtikelInfo.Charge = artikelWithUpdatedData.ArtikelInfo.Charge;
            referenceArtikel.ArtikelInfo.Mhd = artikelWithUpdatedData.ArtikelInfo.Mhd;
            referenceArtikel.ArtikelInfo.Menge = artikelWithUpdatedData.ArtikelInfo.Menge;
        }

        private void DeleteArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Only the first matching entry is removed, so a duplicate added through AddArtikel
            // stays in the list.
            var foundArtikel = Artikel.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
            if (foundArtikel != null)
            {
                Artikel.Remove(foundArtikel);
            }
        }

        private void AddMengeToArtikelInternal(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            // Looked up again rather than reusing the entry found in AddMengeToArtikel, since this
            // runs only after CheckArtikel and throws if the entry has gone meanwhile.
            var artikelInList = FindArtikelInList(buchungArtikel);

            artikelInList.ArtikelInfo.Menge += buchungArtikel.ArtikelInfo.Menge;

            OnMengeChanged?.Invoke(artikelInList.ArtikelInfo.Menge, buchungArtikel);
        }

        private WarenBuchungArtikel<TArtikel, TArtikelInfo> FindArtikelInList(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var artikelInList = Artikel.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
            if (artikelInList == null)
            {
                throw new ArgumentException("Artikel not in list", nameof(buchungArtikel));
            }

            return artikelInList;
        }
    }
}
