namespace CYLATRO.WMS.MobileApp.Model.Result
{
    /// <summary>
    /// Stock-in result that also names the supplier order it was booked against.
    /// </summary>
    public class FreierWareneingangResult : EinlagerungResult
    {
        /// <summary> Gets or sets the lieferantenBestellungKey. </summary>

        public int LieferantenBestellungKey { get; set; }

        /// <summary> Gets or sets the lieferantenBestellungNr. </summary>
        public string LieferantenBestellungNr { get; set; }
    }
}
