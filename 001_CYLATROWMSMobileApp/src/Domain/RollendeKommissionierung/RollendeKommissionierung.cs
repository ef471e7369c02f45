/*
 * Drives rolling picking on a picking cart (Kommissionierwagen). Assigning a cart either calls
 * CreatePickliste, when none of its boxes are occupied, or asks StartPicklisteServiceRequest to
 * start the cart's pick list. Picking an item, swapping two boxes and repacking one box into
 * another each put their parameters on a service request and call Refresh. The success handlers
 * pass each reply through HandleNewPickDaten, which replaces PickDaten. Outcomes reach callers
 * through the public events, and Dispose(true) removes every handler the constructor attached.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    public sealed class RollendeKommissionierung : Kommissionierung, IRollendeKommissionierung
    {
        private readonly IUserState userState;

        private Kommissionierwagen kommissionierwagen;

        public RollendeKommissionierung(
            IPickArtikelServiceRequest pickArtikelServiceRequest,
            IStartPicklisteServiceRequest startPicklisteServiceRequest,
            IBoxenTauschenServiceRequest boxenTauschenServiceRequest,
            IBoxenUmpackenServiceRequest boxenUmpackenServiceRequest,
            IUserState userState,
            Service.Requests.Kommissionierung.IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest)
             : base(deleteWms2LightServiceRequest)
        {
            // Each dependency is checked before any handler is attached, so a null argument fails
            // construction without leaving subscriptions behind.
            this.userState = userState ?? throw new ArgumentNullException(nameof(userState));
            BoxenUmpackenServiceRequest = boxenUmpackenServiceRequest ?? throw new ArgumentNullException(nameof(boxenUmpackenServiceRequest));
            PickArtikelServiceRequest = pickArtikelServiceRequest ?? throw new ArgumentNullException(nameof(pickArtikelServiceRequest));
            StartPicklisteServiceRequest = startPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(startPicklisteServiceRequest));
            BoxenTauschenServiceRequest = boxenTauschenServiceRequest ?? throw new ArgumentNullException(nameof(boxenTauschenServiceRequest));

            // These subscriptions keep this instance referenced by the service requests until
            // Dispose(true) removes them.
            StartPicklisteServiceRequest.OnThrewException += StartPickliste_OnThrewException;
            StartPicklisteServiceRequest.OnSucceeded += StartPickliste_OnSucceeded;
            PickArtikelServiceRequest.OnSucceeded += PickArtikelServiceRequest_OnSucceeded;
            BoxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;
            BoxenUmpackenServiceRequest.OnSucceeded += BoxenUmpackenServiceRequest_OnSucceeded;
        }

        /// <summary>
        /// Raised for any start failure whose exception type is not exactly NotFoundException.
        /// </summary>
        public event Action<Exception> OnStartPicklisteThrewException;

        /// <summary>
        /// Raised when starting fails with exactly a NotFoundException; subclasses of it go to
        /// OnStartPicklisteThrewException instead.
        /// </summary>
        public event Action OnStartPicklisteBoxenNotEmpty;

        /// <summary>
        /// Raised only after the start reply has been stored through SetPickDaten, so handlers can
        /// read the new pick data.
        /// </summary>
        public event Action OnStartPicklisteExists;

        /// <summary>
        /// Raised by PickArtikelFinished in place of sending the pick when a positive Menge is
        /// pending.
        /// </summary>
        public event Action OnPickArtikelFinished;

        public event Action OnBoxenRequested;

        public IPickArtikelServiceRequest PickArtikelServiceRequest { get; }

        public IStartPicklisteServiceRequest StartPicklisteServiceRequest { get; }

        public IBoxenTauschenServiceRequest BoxenTauschenServiceRequest { get; }

        public IBoxenUmpackenServiceRequest BoxenUmpackenServiceRequest { get; }

        public Kommissionierwagen Kommissionierwagen
        {
            get => kommissionierwagen;
            // The continuation runs on every non-null assignment, even when the same cart is
            // assigned again; assigning null stores null and starts nothing.
            set
            {
                Set(ref kommissionierwagen, value);
                if (value != null)
                {
                    ContinueWithKommissionierwagen();
                }
            }
        }

        /// <summary>
        /// Does nothing when no pick is pending; otherwise the chosen box key is stored on the
        /// pending pick before it is sent.
        /// </summary>
        public void SelectBoxFinished(int boxPlatzKey)
        {
            if (PickArtikelInfo == null)
                return;

            PickArtikelInfo.BoxPlatzKey = boxPlatzKey;
            PerformPick();
        }

        /// <summary>
        /// Menge decides the path. With Menge 3, OnPickArtikelFinished is raised and nothing is
        /// sent yet. With Menge 0 or below, the pick is sent at once through PerformPick.
        /// </summary>
        public override void PickArtikelFinished()
        {
            PickArtikelInfo pickArtikelInfo = PickArtikelInfo;

            if (pickArtikelInfo == null)
            {
                throw new InvalidOperationException($"{nameof(RollendeKommissionierung)}.{nameof(PickArtikelFinished)}: {nameof(PickArtikelInfo)} is null");
            }
            else if (pickArtikelInfo.Menge > 0)
            {
                OnPickArtikelFinished?.Invoke();
            }
            else
            {
                PerformPick();
            }
        }

        public void BoxenRequested()
        {
            OnBoxenRequested?.Invoke();
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces, so " A1 " finds a box with id "a1". The
        /// first match wins. Returns null when there is no pick data, no box list or no match.
        /// boxPlatzId must not be null.
        /// </summary>
        public BoxPlatz FindBoxPlatz(string boxPlatzId)
        {
            if (PickDaten?.Boxen == null)
            {
                return null;
            }

            foreach (var entry in PickDaten.Boxen)
            {
                if (entry.BoxPlatzId.ToLower().Trim().Equals(boxPlatzId.ToLower().Trim()))
                    return entry;
            }

            return null;
        }

        /// <summary>
        /// PickDaten must be set. The reply is handled by BoxenTauschenServiceRequest_OnSucceeded,
        /// which keeps PickArtikelInfo.
        /// </summary>
        public void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox)
        {
            BoxenTauschenServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            BoxenTauschenServiceRequest.FirstBoxId = firstBox.Key;
            BoxenTauschenServiceRequest.SecondBoxId = secondBox.Key;
            BoxenTauschenServiceRequest.Refresh();
        }

        /// <summary>
        /// Needs a cart and PickDaten.BoxenUmpacken with both QuellBox and ZielBox set; any of them
        /// being null throws before the request is sent.
        /// </summary>
        public void BoxenUmpacken()
        {
            BoxenUmpackenServiceRequest.KommissionierwagenId = Kommissionierwagen.Key;
            BoxenUmpackenServiceRequest.SourceBoxId = PickDaten.BoxenUmpacken.QuellBox.Key;
            BoxenUmpackenServiceRequest.TargetBoxId = PickDaten.BoxenUmpacken.ZielBox.Key;
            BoxenUmpackenServiceRequest.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before the base disposal runs.
                StartPicklisteServiceRequest.OnThrewException -= StartPickliste_OnThrewException;
                StartPicklisteServiceRequest.OnSucceeded -= StartPickliste_OnSucceeded;
                PickArtikelServiceRequest.OnSucceeded -= PickArtikelServiceRequest_OnSucceeded;
                BoxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
                BoxenUmpackenServiceRequest.OnSucceeded -= BoxenUmpackenServiceRequest_OnSucceeded;
            }
            base.Dispose(disposing);
        }

        private void StartPickliste_OnThrewException(Exception e)
        {
            // The exact type comparison is what sends subclasses of NotFoundException to the
            // general failure event.
            if (e.GetType() == typeof(NotFoundException))
            {
                OnStartPicklisteBoxenNotEmpty?.Invoke();
            }
            else
            {
                OnStartPicklisteThrewException?.Invoke(e);
            }
        }

        private void StartPickliste_OnSucceeded()
        {
            // The data is stored before the event is raised so that listeners see the started pick
            // list.
            SetPickDaten(StartPicklisteServiceRequest.Result);
            OnStartPicklisteExists?.Invoke();
        }

        /// <summary>
        /// Shared by SelectBoxFinished and PickArtikelFinished. It copies the pending pick and the
        /// current pick list key onto the request; PickDaten must be non-null.
        /// </summary>
        private void PerformPick()
        {
            PickArtikelInfo pickArtikelInfo = PickArtikelInfo;

            if (pickArtikelInfo == null)
            {
                throw new InvalidOperationException($"{nameof(RollendeKommissionierung)}.{nameof(PerformPick)}: {nameof(PickArtikelInfo)} is null");
            }

            PickArtikelServiceRequest.ArtikelInfo = pickArtikelInfo;
            PickArtikelServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            PickArtikelServiceRequest.Refresh();
        }

        /// <summary>
        /// Only a pick reply clears PickArtikelInfo; swap and repack replies keep a pending pick.
        /// </summary>
        private void PickArtikelServiceRequest_OnSucceeded()
        {
            HandleNewPickDaten(PickArtikelServiceRequest.Result, true);
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            HandleNewPickDaten(BoxenTauschenServiceRequest.Result, false);
        }

        private void BoxenUmpackenServiceRequest_OnSucceeded()
        {
            HandleNewPickDaten(BoxenUmpackenServiceRequest.Result, false);
        }

        /// <summary>
        /// A null reply is ignored. For example, if the current data has 4 boxes and a reply has 0,
        /// the reply takes over those 4 boxes. PickDaten is assigned last, after the boxes are
        /// merged and the pick info is cleared.
        /// </summary>
        private void HandleNewPickDaten(PickDaten daten, bool resetArtikelInfo)
        {
            if (daten == null)
                return;

            var boxen = PickDaten?.Boxen;

            // An empty or missing box list in a reply keeps the previous boxes.
            if (daten.Boxen == null || daten.Boxen.Count == 0)
            {
                daten.Boxen = boxen;
            }

            if (resetArtikelInfo)
            {
                PickArtikelInfo = null;
            }

            PickDaten = daten;
        }

        /// <summary>
        /// With BelegteBoxen 0 a new list is created through CreatePickliste; with any other count,
        /// the cart's existing list is requested by its Key.
        /// </summary>
        private void ContinueWithKommissionierwagen()
        {
            if (Kommissionierwagen == null)
                return;

            if (Kommissionierwagen.BelegteBoxen == 0)
            {
                CreatePickliste();
            }
            else
            {
                StartPicklisteServiceRequest.KommissionierwagenId = Kommissionierwagen.Key;
                StartPicklisteServiceRequest.Refresh();
            }
        }
    }
}
