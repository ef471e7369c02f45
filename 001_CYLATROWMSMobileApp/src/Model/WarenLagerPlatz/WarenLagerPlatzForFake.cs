using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place of the demo data with its stock rows. A place can also hold boxes (a box
    /// place or a cart), and a box carries the order it is bound to and its box status.
    /// </summary>
    public class WarenLagerPlatzForFake : WarenLagerPlatz
    {
        #region Properties

        private List<WarenLagerPlatzForFake> boxen;

        private List<Artikel.Artikel> vorgabeArtikel;

        /// <summary>
        /// One row per article, batch and best-before date.
        /// </summary>
        public List<ArtikelAufWarenLagerPlatzItemForFake> Artikel { get; } = new List<ArtikelAufWarenLagerPlatzItemForFake>();

        public List<WarenLagerPlatzForFake> Boxen
        {
            get => boxen ?? (boxen = new List<WarenLagerPlatzForFake>());
            set => boxen = value;
        }

        /// <summary>
        /// Articles whose default place this is.
        /// </summary>
        public List<Artikel.Artikel> VorgabeArtikel
        {
            get => vorgabeArtikel ?? (vorgabeArtikel = new List<Artikel.Artikel>());
            set => vorgabeArtikel = value;
        }

        public bool InventurGezaehlt { get; set; }

        /// <summary>
        /// Order the box is bound to; 0 marks a free box.
        /// </summary>
        public int BestellungKey { get; set; }

        public BoxPlatzStatus BoxPlatzStatus { get; set; } = BoxPlatzStatus.Leer;

        public BoxPlatzInfo BoxPlatzInfo { get; set; }

        public double SollMengeInBox { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Total current quantity of all rows.
        /// </summary>
        public double MengeAktuell()
        {
            return Artikel.Sum(a => a.MengeAktuell);
        }

        /// <summary>
        /// Returns the box with the given key, or null.
        /// </summary>
        public WarenLagerPlatzForFake GetBox(int boxKey)
        {
            return Boxen.FirstOrDefault(b => b.Key == boxKey);
        }

        /// <summary>
        /// Returns the box already bound to the order, or else binds the first free box with the
        /// order's quantity as its target quantity; returns null when no box is free.
        /// </summary>
        public WarenLagerPlatzForFake GetBoxForBestellung(BestellungForFake bestellung)
        {
            var result = Boxen.FirstOrDefault(b => b.BestellungKey == bestellung.Key);

            if (result == null)
            {
                result = Boxen.FirstOrDefault(b => b.BestellungKey == 0);

                if (result != null)
                {
                    result.BestellungKey = bestellung.Key;
                    result.BoxPlatzStatus = BoxPlatzStatus.BestellungZugewiesen;
                    result.SollMengeInBox = bestellung.GetMenge();
                }
            }

            return result;
        }

        /// <summary>
        /// Empties the box and releases it from its order.
        /// </summary>
        public void ClearBox()
        {
            Artikel.Clear();
            BestellungKey = 0;
            BoxPlatzStatus = BoxPlatzStatus.Leer;
            BoxPlatzInfo = BoxPlatzInfo.NoAuftrag;
            SollMengeInBox = 0;
        }

        /// <summary>
        /// Takes over the content and the order binding of another box; key and name stay. The
        /// rows are copied into this box's own list.
        /// </summary>
        public void AssignBoxenTauschenValuesFrom(WarenLagerPlatzForFake other)
        {
            Artikel.Clear();
            Artikel.AddRange(other.Artikel);
            BestellungKey = other.BestellungKey;
            BoxPlatzStatus = other.BoxPlatzStatus;
            BoxPlatzInfo = other.BoxPlatzInfo;
            SollMengeInBox = other.SollMengeInBox;
        }

        /// <summary>
        /// Returns the row of the article with this batch and best-before date, or null. A null
        /// and an empty batch both mean "no batch".
        /// </summary>
        public ArtikelAufWarenLagerPlatzItemForFake GetArtikel(Artikel.Artikel artikel, string charge, DateTime mhd)
        {
            return Artikel.FirstOrDefault(a => a.Key == artikel.Key
                                               && (a.ChargeNummer == charge
                                                   || string.IsNullOrEmpty(a.ChargeNummer) && string.IsNullOrEmpty(charge))
                                               && a.Mhd.Equals(mhd));
        }

        /// <summary>
        /// Returns the row of the article with this batch and best-before date; a missing row is
        /// added with quantity 0.
        /// </summary>
        public ArtikelAufWarenLagerPlatzItemForFake GetOrCreateArtikel(Artikel.Artikel artikel, string charge, DateTime mhd)
        {
            var item = GetArtikel(artikel, charge, mhd);
            if (item == null)
            {
                item = new ArtikelAufWarenLagerPlatzItemForFake();
                item.AssignValuesFrom(artikel);
                item.ChargeNummer = charge;
                item.Mhd = mhd;
                item.MengeAktuell = 0;
                item.WarenLagerPlatz = this;
                Artikel.Add(item);
            }

            return item;
        }

        /// <summary>
        /// Takes up to the given quantity from the row and returns the quantity actually taken,
        /// which is less when the row holds less. With removeEmptyArtikel an emptied row is
        /// removed from the place.
        /// </summary>
        public double RemoveArtikel(ArtikelAufWarenLagerPlatzItemForFake artikel, double menge, bool removeEmptyArtikel = false)
        {
            double removed = Math.Min(menge, artikel.MengeAktuell);
            artikel.MengeAktuell -= removed;

            if (removeEmptyArtikel && artikel.MengeAktuell <= 0)
            {
                Artikel.Remove(artikel);
            }

            return removed;
        }

        #endregion Methods
    }
}
