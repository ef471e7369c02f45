namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// What is put from the pick cart into an order's box: article number, quantity, batch and
    /// best-before date, the box and the order. Key is the article key.
    /// </summary>
    public class BoxenFuellenArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey
    {
        public BoxenFuellenArtikelInfo()
        {
        }

        /// <summary>
        /// Takes box and order from the item's position and quantity, batch and best-before date
        /// from the booking article.
        /// </summary>
        public BoxenFuellenArtikelInfo(WarenBuchungArtikelBoxenFuellen buchungArtikel)
        {
            Key = buchungArtikel.Artikel.Key;
            ArtikelKey = buchungArtikel.Artikel.Key;
            Artikel = buchungArtikel.Artikel.Nummer;
            BoxPlatzKey = buchungArtikel.Item.Position.BoxPlatzKey;
            BestellungKey = buchungArtikel.Item.Position.BestellungKey;
            AssignValuesFromObject(buchungArtikel.ArtikelInfo);
        }

        #region Properties

        public int BoxPlatzKey { get; set; }

        public int BestellungKey { get; set; }

        public int ArtikelKey { get; set; }

        /// <summary>
        /// Article number of the article.
        /// </summary>
        public string Artikel { get; set; }

        #endregion Properties
    }
}
