using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSpeicherMitMhdCharge : ObservableObject
    {
        #region Properties

        /// <summary>
        /// Nummer of the artikel.
        /// </summary>
        public string Nummer { get; set; }

        /// <summary>
        /// Flag if the artikel is an charge artikel.
        /// </summary>
        public bool IsChargeArtikel { get; set; }

        /// <summary>
        /// Flag if the artikel is an mhd artikel.
        /// </summary>
        public bool IsMhdArtikel { get; set; }

        #endregion Properties
    }
}
