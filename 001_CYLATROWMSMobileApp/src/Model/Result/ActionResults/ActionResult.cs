/*
 * Result objects for actions. Each holds either a returned object with a quantity on success, or
 * an error code on failure. The base class sets IsSuccessful according to the constructor used,
 * and each subclass fixes the returned type and the error type. Some failure constructors still
 * attach a returned object. SammelBuchungActionResult decides success from its list of per-article
 * errors.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    /// <summary>
    /// ReturnObjekt and IsSuccessful have protected setters so subclasses can change them after the
    /// base constructor has run.
    /// </summary>
    public class ActionResult<TLogType, TErrorCodeType>
    {
        public ActionResult(TLogType logInfo, double menge)
        {
            ReturnObjekt = logInfo;
            IsSuccessful = true;
            Menge = menge;
        }

        /// <summary>
        /// A failure leaves Menge at 0 and ReturnObjekt at the type's default unless a subclass
        /// assigns it.
        /// </summary>
        public ActionResult(TErrorCodeType errorCode)
        {
            Error = errorCode;
            IsSuccessful = false;
        }

        public TLogType ReturnObjekt { get; protected set; }
        public TErrorCodeType Error { get; }
        public bool IsSuccessful { get; protected set; }
        public double Menge { get; }
    }

    public class ArtikelErrorActionResult : ActionResult<ArtikelError, InputErrorCode>
    {
        /// <summary>
        /// Always a failure, yet it keeps the ArtikelError as ReturnObjekt, so both the error code
        /// and the affected entry are available.
        /// </summary>
        public ArtikelErrorActionResult(ArtikelError logInfo, InputErrorCode errorCode) 
            : base(errorCode)
        {
            ReturnObjekt = logInfo;
        }
    }

    public class ArtikelInventurActionResult 
        : ActionResult<ArtikelInventur, InputErrorCode>
    {
        /// <summary>
        /// The success quantity is taken from the article's MengeAktuell.
        /// </summary>
        public ArtikelInventurActionResult(ArtikelInventur logInfo)
            : base(logInfo, logInfo.MengeAktuell) { }

        public ArtikelInventurActionResult(ArtikelInventur logInfo, InputErrorCode errorCode)
            : base(errorCode)
        {
            ReturnObjekt = logInfo;
        }
    }

    /// <summary>
    /// Adds an integer pick error code next to the InputErrorCode of a booking result.
    /// </summary>
    public sealed class ArtikelPickActionResult : WarenBuchungActionResult
    {
        public ArtikelPickActionResult(WarenBuchungSuccessfull logInfo, double menge) 
            : base(logInfo, menge) { }

        /// <summary>
        /// Without an explicit pick error code, PickErrorCode becomes -1.
        /// </summary>
        public ArtikelPickActionResult(InputErrorCode errorCode)
            : this(errorCode, -1) { }

        public ArtikelPickActionResult(InputErrorCode errorCode, int pickErrorCode) 
            : base(errorCode)
        {
            PickErrorCode = pickErrorCode;
        }

        public int PickErrorCode { get; }
    }

    public sealed class BoxenTauschenActionResult
        : ActionResult<BoxenTauschenResult, InputErrorCode>
    {
        /// <summary>
        /// A successful swap always reports quantity 0.
        /// </summary>
        public BoxenTauschenActionResult(BoxenTauschenResult logInfo) 
            : base(logInfo, 0) { }

        public BoxenTauschenActionResult(InputErrorCode errorCode) 
            : base(errorCode) { }
    }

    public class LagerplatzActionResult 
        : ActionResult<WarenLagerPlatz.WarenLagerPlatz, InputErrorCode>
    {
        public LagerplatzActionResult(WarenLagerPlatz.WarenLagerPlatz warenLagerPlatz) 
            : base(warenLagerPlatz, 0) { }

        public LagerplatzActionResult(InputErrorCode errorCode) 
            : base(errorCode) { }
    }

    public class PicklisteActionResult : ActionResult<Pickliste, CreatePicklisteError>
    {
        /// <summary>
        /// The quantity is taken from the pick list's ArtikelMenge.
        /// </summary>
        public PicklisteActionResult(Pickliste logInfo) 
            : base(logInfo, logInfo.ArtikelMenge) { }

        public PicklisteActionResult(CreatePicklisteError errorCode) 
            : base(errorCode) { }
    }

    public class SammelBuchungActionResult 
        : ActionResult<EinlagerungResult, InputErrorCode>
    {
        public SammelBuchungActionResult(
            EinlagerungResult logInfo,
            List<ArtikelErrorActionResult> fehlerBeiArtikelEingabe) 
            : base(logInfo, logInfo.ErfolgreichGebuchteMenge)
        {
            // The base constructor marks the result as successful, and this line overrides that:
            // any entry in the error list makes it a failure, while null or empty keeps it
            // successful. For example, two article errors with 5 units booked give IsSuccessful
            // false while Menge stays 5.
            IsSuccessful = fehlerBeiArtikelEingabe == null || !fehlerBeiArtikelEingabe.Any();
            FehlerBeiArtikelEingabe = fehlerBeiArtikelEingabe;
            // ReturnObjekt is the passed EinlagerungResult itself, so this replaces that object's
            // error list with the ArtikelError of each entry, or with null when the list is null.
            ReturnObjekt.FehlerBeiArtikelEingabe = fehlerBeiArtikelEingabe?.Select(a => a.ReturnObjekt).ToList();
        }

        public SammelBuchungActionResult(InputErrorCode errorCode)
            : base(errorCode) { }

        public List<ArtikelErrorActionResult> FehlerBeiArtikelEingabe { get; set; }
    }

    /// <summary>
    /// Booking result that returns WarenBuchungSuccessfull data on success.
    /// </summary>
    public class WarenBuchungActionResult 
        : ActionResult<WarenBuchungSuccessfull, InputErrorCode>
    {
        public WarenBuchungActionResult(WarenBuchungSuccessfull logInfo, double menge) 
            : base(logInfo, menge) { }

        public WarenBuchungActionResult(InputErrorCode errorCode) 
            : base(errorCode) { }
    }
}
