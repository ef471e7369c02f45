using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Result
{
    /// <summary>
    /// The error code for the <see cref="InputResult"/>.
    /// 
    ///  None means there is no error.
    ///  All values are currently copied from the Serveranwendung
    ///  and should be the same.
    /// </summary>
    public enum InputErrorCode
    {
        /// <summary>
        /// Values must match the server; None means no error, anything else names the faulty input.
        /// </summary>
        None = 0,
        ArtikelInvalid = 1,
        ArtikelInactive = 2,
        ArtikelIndivisibles = 3,
        ArtikelWrong = 4,
        ArtikelAmbiguous = 5,
        LagerArtikelInactive = 6,
        EmptyInputMhd = 7,
        MhdExceeded = 8,
        EmptyInputCharge = 9,
        MengeGtNull = 10,
        MengeError = 11,
        MengeGtDemanded = 12,
        MengeNullOhneMindermengenHandling = 13,
        StockError = 14,
        LagerplatzError = 15,
        LagerplatzGesperrt = 16,
        LagerplatzInventurGesperrt = 17,
        LagerplatzInaktiv = 18,
        LagerplatzGeloescht = 19,
        Error = 20,
        BoxWrong = 21,
        BoxInvalid = 22,
        BoxEqual = 23,
        NumberOfSeriennummerWrong = 24,
        InputChargeNotEmpty = 25,
        InputMhdNotEmpty = 26,
        ChargeUnavailable = 27,
        MhdUnavailable = 28,
        SeriennummernNotEmpty = 29,
        EmptyInputSeriennummern = 30,
        SeriennummerNotExisting = 31,
        LieferantKeyEmpty = 32,
        LagerplatzNotFound = 33,
        MhdChargenSeriennummernLizenzNotActive = 34,
        MhdOptionNotActive = 35,
        ChargeOptionNotActive = 36,
        /// <summary>
        /// Newest code; new values must be numbered the same as on the server.
        /// </summary>
        ReservierteArtikelAufPlatz = 37
    }
}
