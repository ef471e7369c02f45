namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    /// <summary>
    /// Goods receipt as the demo data stores it, together with the place it was booked on.
    /// </summary>
    public class EinlagerungForFake : Einlagerung
    {
        #region Properties

        public int WarenLagerPlatzKey { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the receipt's values; the place key stays as it is. The article list is shared
        /// with the source, not copied.
        /// </summary>
        public void AssignValuesFrom(Einlagerung other)
        {
            Artikel = other.Artikel;
            LieferantKey = other.LieferantKey;
            LieferantenBestellungKey = other.LieferantenBestellungKey;
            Lieferschein = other.Lieferschein;
            Lieferdatum = other.Lieferdatum;
            Kommentar = other.Kommentar;
        }

        #endregion Methods
    }
}
