namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// What was picked for a pick list position: article number, quantity, batch and best-before
    /// date, the box it went into and how a short or missing quantity is handled. Key is the
    /// article key.
    /// </summary>
    public class PickArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey
    {
        public PickArtikelInfo()
        {
        }

        public PickArtikelInfo(int picklistePosKey, Artikel.Artikel pickArtikel)
        {
            PicklistePosKey = picklistePosKey;
            Key = pickArtikel.Key;
            Artikel = pickArtikel.Nummer;
        }

        /// <summary>
        /// Takes the article and the entered quantity, batch and best-before date of the booking
        /// article.
        /// </summary>
        public PickArtikelInfo(int picklistePosKey, WarenBuchungArtikel<Artikel.Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
            : this(picklistePosKey, buchungArtikel.Artikel)
        {
            AssignValuesFromObject(buchungArtikel.ArtikelInfo);
        }

        #region Properties

        public int PicklistePosKey { get; set; }

        public int BoxPlatzKey { get; set; }

        /// <summary>
        /// Article number of the picked article.
        /// </summary>
        public string Artikel { get; set; }

        public PickArtikelFehlmengenHandling FehlmengenHandling { get; set; }

        public PickArtikelMindermengenHandling MindermengenHandling { get; set; }

        #endregion Properties
    }
}
