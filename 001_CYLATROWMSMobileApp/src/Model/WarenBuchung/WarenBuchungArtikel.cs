/*
 * Booking entries for articles: an article paired with an info object that holds quantity, batch
 * and best-before date, plus info variants with serial numbers and a net purchase price. The
 * generic entry creates its own info with the article's key, and the box-filling variant also
 * copies batch and date from its item. The info classes copy values through
 * AssignValuesFromObject. Each override calls the base first and copies its own fields only when
 * the source is of its type. WarenBuchungSuccessfull carries what a successful booking returns.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using System;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// An article entered for a booking together with its booking values (quantity, batch,
    /// best-before date). The info is created with the article's key.
    /// </summary>
    public class WarenBuchungArtikel<TArtikel, TArtikelInfo> : ObservableObject
        where TArtikel : Artikel.Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private string errorText;

        public WarenBuchungArtikel(TArtikel artikel)
        {
            Artikel = artikel;
            // The new() constraint lets the constructor create the info itself. ArtikelInfo has no
            // setter, so this instance is kept for the entry's lifetime and later edits go through
            // its properties.
            ArtikelInfo = new TArtikelInfo { Key = artikel.Key };
        }

        public TArtikel Artikel { get; }

        public TArtikelInfo ArtikelInfo { get; }

        /// <summary>
        /// Error the server reported for this line; null when there is none.
        /// </summary>
        public string ErrorText { get => errorText; set => Set(ref errorText, value); }

        /// <summary>
        /// Same article with the same batch and best-before date; the quantity is not compared.
        /// </summary>
        public bool EqualsWarenBuchungArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> other)
        {
            // Mhd is compared by exact DateTime value, so the same day at two different times
            // counts as a different entry. Charge is compared as a string, so null and an empty
            // string differ.
            return Equals(Artikel, other.Artikel)
                && ArtikelInfo.Charge == other.ArtikelInfo.Charge
                && ArtikelInfo.Mhd == other.ArtikelInfo.Mhd;
        }
    }

    public class WarenBuchungArtikelBoxenFuellen : WarenBuchungArtikel<Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public WarenBuchungArtikelBoxenFuellen(BoxenFuellenItem item) : base(item)
        {
            Item = item ?? throw new ArgumentNullException(nameof(item));
            // The booking starts with the item's batch and best-before date, while Menge stays at
            // its default of 0.
            ArtikelInfo.Charge = item.Charge;
            ArtikelInfo.Mhd = item.Mhd;
        }

        public BoxenFuellenItem Item { get; }
    }

    public class WarenBuchungArtikelInfoEinlagerung : WarenBuchungArtikelInfoWithSeriennummer
    {
        public double EkNetto { get; set; }

        public override void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            base.AssignValuesFromObject(artikelInfoWithArtikelKey);

            // EkNetto is copied only from another Einlagerung info. From any other source, the
            // previous EkNetto stays.
            if (artikelInfoWithArtikelKey is WarenBuchungArtikelInfoEinlagerung artikelInfo)
            {
                EkNetto = artikelInfo.EkNetto;
            }
        }
    }

    /// <summary>
    /// Booking values with the inherited Key holding the article key. All three setters go through
    /// Set.
    /// </summary>
    public class WarenBuchungArtikelInfoWithArtikelKey : KeyObject
    {
        private string charge;
        private double menge;
        private DateTime mhd;

        public string Charge { get => charge; set => Set(ref charge, value); }

        public DateTime Mhd { get => mhd; set => Set(ref mhd, value); }

        public double Menge { get => menge; set => Set(ref menge, value); }

        /// <summary>
        /// Virtual so that subclasses copy their extra fields after these three. Key is not copied.
        /// </summary>
        public virtual void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            Charge = artikelInfoWithArtikelKey.Charge;
            Mhd = artikelInfoWithArtikelKey.Mhd;
            Menge = artikelInfoWithArtikelKey.Menge;
        }
    }

    /// <summary>
    /// The same booking values as the key-based variant, but identified by an Artikel string
    /// instead of an inherited key.
    /// </summary>
    public class WarenBuchungArtikelInfoWithArtikelSpeicher : ObservableObject
    {
        private string artikel;
        private string charge;
        private double menge;
        private DateTime mhd;

        public string Artikel { get => artikel; set => Set(ref artikel, value); }

        public string Charge { get => charge; set => Set(ref charge, value); }

        public DateTime Mhd { get => mhd; set => Set(ref mhd, value); }

        public double Menge { get => menge; set => Set(ref menge, value); }
    }

    public class WarenBuchungArtikelInfoWithSeriennummer : WarenBuchungArtikelInfoWithArtikelKey
    {
        public WarenBuchungArtikelInfoWithSeriennummer()
        {
            // Starts with an empty collection, so serial numbers can be added without a null
            // check.
            Seriennummern = new ObservableCollection<EnteredSeriennummer>();
        }

        public ObservableCollection<EnteredSeriennummer> Seriennummern { get; set; }

        public override void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            base.AssignValuesFromObject(artikelInfoWithArtikelKey);

            if (artikelInfoWithArtikelKey is WarenBuchungArtikelInfoWithSeriennummer artikelInfo)
            {
                // Takes the source's collection instance rather than its items, so both infos then
                // share one collection and a change made through one shows in the other.
                Seriennummern = artikelInfo.Seriennummern;
            }
        }
    }

    /// <summary>
    /// Single booking that adds entered serial numbers and an optional RetourePos value.
    /// </summary>
    public class WarenBuchungArtikelZustand : SingleWarenBuchung
    {
        /// <summary>
        /// Gets or sets the entered serial numbers for the article.
        /// </summary>
        public ObservableCollection<EnteredSeriennummer> Seriennummern { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the key "RetourePos" should be used.
        /// </summary>
        public bool ChangeRetourePos { get; set; }

        /// <summary>
        /// Gets or sets the value of the key "RetourePos", if <see cref="ChangeRetourePos" /> is true.
        /// </summary>
        public int RetourePos { get; set; }
    }

    /// <summary>
    /// Data returned for a successful booking: article key and number, storage place key and name,
    /// MengeAktuell and IsTeilbar.
    /// </summary>
    public class WarenBuchungSuccessfull
    {
        public int ArtikelKey { get; set; }

        public string ArtikelNummer { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public double MengeAktuell { get; set; }

        public bool IsTeilbar { get; set; }
    }
}
