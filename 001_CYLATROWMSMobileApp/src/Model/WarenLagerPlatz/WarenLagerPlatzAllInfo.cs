using System;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// All details of a storage place for the info page.
    /// </summary>
    public class WarenLagerPlatzAllInfo : WarenLagerPlatz
    {
        #region Properties

        public int GewichtMax { get; set; }

        public DateTime WmsInventurDatum { get; set; }

        public string Kommentar { get; set; }

        #endregion Properties
    }
}
