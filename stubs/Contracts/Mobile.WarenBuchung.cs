// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;
using System.Collections.Generic;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung
{
    /// <summary>
    /// Quantity, best-before date and batch of one article in a booking. Key carries the app's
    /// article key (the app's info objects hold the article in Key).
    /// </summary>
    public class MobileWarenBuchungArtikelInfoWithArtikelKeyDto
    {
        public int Key { get; set; }

        public int ArtikelKey { get; set; }

        public string Charge { get; set; }

        public DateTime Mhd { get; set; }

        public double Menge { get; set; }
    }

    public class MobileWarenBuchungArtikelInfoWithSeriennummerDto : MobileWarenBuchungArtikelInfoWithArtikelKeyDto
    {
        public List<MobileEnteredSeriennummerDto> Seriennummern { get; set; }
    }

    public class MobileWarenBuchungArtikelInfoEinlagerungDto : MobileWarenBuchungArtikelInfoWithSeriennummerDto
    {
        public double EkNetto { get; set; }
    }

    public class MobileSingleWarenBuchungDto
    {
        public MobileWarenBuchungArtikelInfoWithArtikelKeyDto ArtikelInfo { get; set; }

        public string Kommentar { get; set; }
    }

    /// <summary>
    /// Change of an article's condition, optionally moving its return position.
    /// </summary>
    public class MobileWarenBuchungArtikelZustandDto : MobileSingleWarenBuchungDto
    {
        public List<MobileEnteredSeriennummerDto> Seriennummern { get; set; }

        public bool ChangeRetourePos { get; set; }

        public int RetourePos { get; set; }
    }

    public class MobileSammelWarenBuchungDto
    {
        public List<MobileWarenBuchungArtikelInfoWithArtikelKeyDto> Artikel { get; set; }

        public string Kommentar { get; set; }
    }

    public class MobilePlatzWarenBuchungDto
    {
        public string Kommentar { get; set; }
    }

    public class MobilePlatzWarenBuchungSuccessfullDto
    {
        public int WarenLagerPlatzKey { get; set; }

        public double Menge { get; set; }
    }

    public class MobileLagerWarenBuchungDto
    {
        public string Kommentar { get; set; }

        /// <summary>
        /// Number of the booking mode (the app's LagerWarenBuchungMode).
        /// </summary>
        public int Mode { get; set; }
    }

    public class MobileLagerWarenBuchungSuccessfullDto
    {
        public int WarenLagerKey { get; set; }
    }

    public class MobileWarenBuchungSuccessfullDto
    {
        public int ArtikelKey { get; set; }

        public string ArtikelNummer { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public double MengeAktuell { get; set; }

        public bool IsTeilbar { get; set; }
    }

    /// <summary>
    /// Goods receipt of several articles, for a purchase order or for a supplier.
    /// </summary>
    public class MobileEinlagerungDto
    {
        public int LieferantKey { get; set; }

        public int LieferantenBestellungKey { get; set; }

        public List<MobileWarenBuchungArtikelInfoEinlagerungDto> Artikel { get; set; }

        public string Lieferschein { get; set; }

        public DateTime Lieferdatum { get; set; }

        public string Kommentar { get; set; }
    }

    /// <summary>
    /// Same names and values as the app's PickArtikelFehlmengenHandling, which it is mapped to.
    /// </summary>
    public enum MobilePickArtikelFehlmengenHandling
    {
        None = 0,
        NeuReservieren = 1,
        NichtReservieren = 2,
        AnderesMhdCharge = 3
    }

    /// <summary>
    /// Same names and values as the app's PickArtikelMindermengenHandling, which it is mapped to.
    /// </summary>
    public enum MobilePickArtikelMindermengenHandling
    {
        None = 0,
        NichtAusbuchen = 1,
        Ausbuchen = 2,
        Ueberspringen = 4
    }

    /// <summary>
    /// One picked article: the position, the box and how a shortfall is handled. Key carries the
    /// article key.
    /// </summary>
    public class MobilePickArtikelInfoDto
    {
        public int Key { get; set; }

        public string Charge { get; set; }

        public DateTime Mhd { get; set; }

        public double Menge { get; set; }

        public int PicklistePosKey { get; set; }

        public int BoxPlatzKey { get; set; }

        public string Artikel { get; set; }

        public MobilePickArtikelFehlmengenHandling FehlmengenHandling { get; set; }

        public MobilePickArtikelMindermengenHandling MindermengenHandling { get; set; }
    }
}
