/*
 * Holds the base article record that the other article types extend: key, number, barcode, name,
 * image and stock flags. Subclasses copy values through the virtual AssignValuesFrom chain. Each
 * override calls the base first and then copies its own fields, but only when the source is of its
 * own type. While the key is still 0, equality falls back to the Nummer.
 */
using Newtonsoft.Json;
using System;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class Artikel : KeyObject
    {
        #region Fields

        private Image.Image bild;

        private string name;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Builds a predicate that lower-cases both sides and compares the query to Nummer or to
        /// Barcode, so "ab12" matches Nummer "AB12". A null query also matches any article whose
        /// Nummer or Barcode is null, because both sides are then null.
        /// </summary>
        public static Func<TArtikel, bool> MatchArtikel<TArtikel>(string query) where TArtikel : Artikel
        {
            return a => a.Nummer?.ToLower() == query?.ToLower() || a.Barcode?.ToLower() == query?.ToLower();
        }

        public string Name
        {
            get => name;
            // Null is ignored and the current name is kept, so AssignValuesFrom never replaces a
            // name with null.
            set
            {
                if (value == null)
                    return;

                Set(ref name, value, false, nameof(Name));
            }
        }

        public string Nummer { get; set; }

        public string Barcode { get; set; }

        public Image.Image Bild
        {
            get => bild;
            // Null is ignored here as well, and the current image is kept.
            set
            {
                if (value == null)
                    return;

                Set(ref bild, value, false, nameof(Bild));
            }
        }

        public bool IsChargeArtikel { get; set; }
        public bool IsMhdArtikel { get; set; }

        public bool Aktiv { get; set; }

        public bool IsTeilbar { get; set; }

        public double Faktor { get; set; }

        public bool IsSeriennummerverfolgung { get; set; }
        
        public bool IsLagerArtikel { get; set; }

        // The following are named by the article maps in DataMapper.ArtikelAufPlatz.cs, which leave them out.
        public Image.Image ArtikelImage { get; set; }

        public double QuantityPerUnitStufe1 { get; set; }

        public double QuantityPerUnitStufe2 { get; set; }

        public double CountInStock { get; set; }

        public bool HasNotification { get; set; }

        public double Weight { get; set; }

        public bool HasPreorderAvailable { get; set; }

        public bool IsJustOnline { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the key, identity and flag values but none of the properties from ArtikelImage
        /// on. Name and Bild stay unchanged when other holds null for them. A null other throws on
        /// the first read.
        /// </summary>
        public virtual void AssignValuesFrom(Artikel other)
        {
            Key = other.Key;
            Name = other.Name;
            Nummer = other.Nummer;
            Barcode = other.Barcode;
            Bild = other.Bild;
            IsChargeArtikel = other.IsChargeArtikel;
            IsMhdArtikel = other.IsMhdArtikel;
            Aktiv = other.Aktiv;
            IsTeilbar = other.IsTeilbar;
            Faktor = other.Faktor;
            IsSeriennummerverfolgung = other.IsSeriennummerverfolgung;
            IsLagerArtikel = other.IsLagerArtikel;
        }

        /// <summary>
        /// An article without a key is not resolved yet and is known by its number as entered.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Two articles whose keys are both 0 and whose Nummer is "4711" are equal. In every
            // other case the base comparison decides.
            return Key == 0 && obj is Artikel other && other.Key == 0 ? Nummer == other.Nummer : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The key's hash, which equal articles share (0 for all unresolved ones).
            return base.GetHashCode();
        }

        #endregion Methods
    }
}
