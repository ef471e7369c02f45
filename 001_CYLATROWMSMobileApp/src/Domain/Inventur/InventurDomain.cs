/*
 * Drives one stock-taking session on the device. Setting Inventur sends a start request, choosing
 * a storage place sends a select request, scanned entries collect in ArtikelList, and SaveArtikel
 * sends that list for the current place. Each request's OnSucceeded handler copies the server
 * result into the shared InventurDaten, rebuilds ArtikelList from the counted articles it holds,
 * and raises a domain event so the UI can react. A save that returns error articles puts them at
 * the top of the list: each is a reference row followed by its ambiguous candidate rows. Calls
 * must come in order: Inventur is set and its start request succeeds before a place is selected or
 * articles are saved, because those paths read Inventur.Key, InventurDaten and LagerPlatz.Key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    /// <summary>
    /// Acts as its own ILoadedArtikelContainer, so lookups of an article number are answered from
    /// the data of the running Inventur.
    /// </summary>
    public sealed class InventurDomain : DomainModel, IInventurDomain, ILoadedArtikelContainer<Artikel>
    {
        public event Action OnInventurStarted;
        public event Action OnLagerplatzSelected;
        public event Action<bool> OnCountArtikelDone;
        public event Action OnInventurSetGezaehlt;
        public event Action<double, InventurWarenBuchungArtikel> OnMengeOfArtikelChanged;
        public event Action OnVerbliebenePlaetzeChanged;

        /// <summary>
        /// Guards ArtikelList and selectedArtikel. Public and private members both take it, and
        /// because C# locks are re-entrant, helpers can lock again on the same thread.
        /// </summary>
        private readonly object lockObject = new object();
        private Model.Inventur.Inventur inventur;
        private WarenLagerPlatz lagerPlatz;
        private InventurDaten inventurDaten;
        private InventurWarenBuchungArtikel selectedArtikel;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ITextBroadcastService textBroadcastService;

        /// <summary>
        /// Every argument is required and a null one throws ArgumentNullException,
        /// textBroadcastService included. The OnSucceeded subscriptions made here are removed again
        /// in Dispose.
        /// </summary>
        public InventurDomain(
            [NotNull] IStartInventurServiceRequest startInventurServiceRequest,
            [NotNull] ISelectLagerPlatzServiceRequest selectLagerPlatzServiceRequest,
            [NotNull] ISaveArtikelServiceRequest saveArtikelServiceRequest,
            [NotNull] ISetInventurGezaehltServiceRequest setInventurGezaehltServiceRequest,
            [NotNull] ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService)
        {
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            this.textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            StartInventurServiceRequest = startInventurServiceRequest ?? throw new ArgumentNullException(nameof(startInventurServiceRequest));
            SelectLagerPlatzServiceRequest = selectLagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(selectLagerPlatzServiceRequest));
            SaveArtikelServiceRequest = saveArtikelServiceRequest ?? throw new ArgumentNullException(nameof(saveArtikelServiceRequest));
            SetInventurGezaehltServiceRequest = setInventurGezaehltServiceRequest ?? throw new ArgumentNullException(nameof(setInventurGezaehltServiceRequest));
            ArtikelList = new ObservableRangeCollection<InventurWarenBuchungArtikel>();

            StartInventurServiceRequest.OnSucceeded += StartInventurServiceRequest_OnSucceeded;
            SelectLagerPlatzServiceRequest.OnSucceeded += SelectLagerPlatzServiceRequest_OnSucceeded;
            SaveArtikelServiceRequest.OnSucceeded += SaveArtikelServiceRequest_OnSucceeded;
            SetInventurGezaehltServiceRequest.OnSucceeded += SetInventurGezaehltServiceRequest_OnSucceeded;
        }

        public IStartInventurServiceRequest StartInventurServiceRequest { get; }
        public ISelectLagerPlatzServiceRequest SelectLagerPlatzServiceRequest { get; }
        public ISaveArtikelServiceRequest SaveArtikelServiceRequest { get; }
        public ISetInventurGezaehltServiceRequest SetInventurGezaehltServiceRequest { get; }

        /// <summary>
        /// Any assignment calls StartInventur, including the same value again. A non-null value
        /// sends a new start request, whose result later replaces InventurDaten and the list.
        /// </summary>
        public Model.Inventur.Inventur Inventur
        {
            get => inventur;
            set
            {
                Set(ref inventur, value);
                StartInventur();
            }
        }

        public WarenLagerPlatz LagerPlatz
        {
            get => lagerPlatz;
            private set => Set(ref lagerPlatz, value);
        }

        /// <summary>
        /// Returns this, so callers reach FindArtikelInLoadedLists through the container interface.
        /// </summary>
        public ILoadedArtikelContainer<Artikel> LoadedArtikelContainer => this;

        public ObservableRangeCollection<InventurWarenBuchungArtikel> ArtikelList { get; }

        /// <summary>
        /// AddArtikel treats a non-null selection that still matches a list row as the row to
        /// overwrite rather than add to.
        /// </summary>
        public InventurWarenBuchungArtikel SelectedArtikel
        {
            get
            {
                lock (lockObject)
                {
                    return selectedArtikel;
                }
            }
            set
            {
                lock (lockObject)
                {
                    Set(ref selectedArtikel, value);
                }
            }
        }

        /// <summary>
        /// Only read as the fallback number in the success toast, and reset to 0 after each
        /// completed save.
        /// </summary>
        public double CountedArtikel { get; set; }

        /// <summary>
        /// Only valid while InventurDaten is set: after the start request succeeded and before the
        /// Inventur is marked counted.
        /// </summary>
        public double SollMengeAufPlatz => InventurDaten.SollMengeAufPlatz;

        /// <summary>
        /// Set to false by AddArtikel and DeleteSelectedArtikel, and to true only after a save with
        /// done set that returns no error articles.
        /// </summary>
        public bool AllChangesSaved { get; set; }

        /// <summary>
        /// Every assignment rebuilds LagerPlatz, so the place always follows the data. Assigning
        /// null clears LagerPlatz.
        /// </summary>
        private InventurDaten InventurDaten
        {
            get => inventurDaten;
            set
            {
                inventurDaten = value;
                UpdateLagerPlatz();
            }
        }

        /// <summary>
        /// Requires a non-null Inventur. The reply is applied in
        /// SelectLagerPlatzServiceRequest_OnSucceeded.
        /// </summary>
        public void SelectLagerPlatz(string lagerPlatzName)
        {
            SelectLagerPlatzServiceRequest.InventurId = Inventur.Key;
            SelectLagerPlatzServiceRequest.LagerPlatzName = lagerPlatzName;
            SelectLagerPlatzServiceRequest.Refresh();
        }

        /// <summary>
        /// With a selection that matches a row, the entry's Charge, Mhd and Menge overwrite the
        /// selected row. Otherwise the entry is inserted, or merged into a matching row. The
        /// selection is cleared in both cases.
        /// </summary>
        public void AddArtikel(InventurWarenBuchungArtikel buchungArtikel)
        {
            lock (lockObject)
            {
                AllChangesSaved = false;
                // Example: a selected row with Menge 5 and a new entry with Menge 2 leaves the row
                // at 2. Without a selection, the same entry merges into the matching row and gives
                // 7.
                if (SelectedArtikel != null && ContainsArtikel(SelectedArtikel))
                {
                    UpdateArtikel(SelectedArtikel, buchungArtikel);
                }
                else
                {
                    InsertArtikel(buchungArtikel);
                }

                SelectedArtikel = null;
            }
        }

        /// <summary>
        /// Does nothing when no row is selected.
        /// </summary>
        public void DeleteSelectedArtikel()
        {
            lock (lockObject)
            {
                if (SelectedArtikel != null)
                {
                    AllChangesSaved = false;

                    // A selected reference row of an error group takes all of its candidate rows
                    // with it.
                    if (SelectedArtikel.AmbiguousArtikel != null)
                    {
                        ArtikelList.RemoveRange(SelectedArtikel.AmbiguousArtikel, System.Collections.Specialized.NotifyCollectionChangedAction.Remove);
                    }

                    // A selected candidate leaves its parent's group. If only one candidate is
                    // left, the group is resolved: the reference row goes, and the last candidate
                    // becomes a normal row with no error text. Example: with three candidates, one
                    // deletion leaves the group intact; a second deletion dissolves it.
                    if (SelectedArtikel.Parent != null)
                    {
                        SelectedArtikel.Parent.AmbiguousArtikel.Remove(SelectedArtikel);
                        if (SelectedArtikel.Parent.AmbiguousArtikel.Count == 1)
                        {
                            ArtikelList.Remove(SelectedArtikel.Parent);
                            var artikelWithoutError = SelectedArtikel.Parent.AmbiguousArtikel.First();
                            artikelWithoutError.Parent = null;
                            artikelWithoutError.ErrorText = string.Empty;
                        }
                    }

                    // Removed last: taking the row off the list clears the selection through the
                    // list's binding.
                    ArtikelList.Remove(SelectedArtikel);
                    SelectedArtikel = null;
                }
            }
        }

        /// <summary>
        /// Sends only top-level rows. Candidate rows (Parent set) are skipped, so an error group
        /// contributes its reference row. done marks the place as finished, and the reply is
        /// applied in SaveArtikelServiceRequest_OnSucceeded. Requires Inventur and LagerPlatz to be
        /// set.
        /// </summary>
        public void SaveArtikel(bool done)
        {
            lock (lockObject)
            {
                SelectedArtikel = null;
                var artikelList = new List<ArtikelInventur>();
                foreach (var buchungArtikel in ArtikelList)
                {
                    if (buchungArtikel.Parent == null)
                    {
                        var artikel = ArtikelInventur.FromWarenBuchungArtikel(buchungArtikel);
                        // Name is filled with the article number for each row sent.
                        artikel.Name = buchungArtikel.Artikel.Nummer;
                        artikelList.Add(artikel);
                    }
                }

                SaveArtikelServiceRequest.InventurId = Inventur.Key;
                SaveArtikelServiceRequest.LagerPlatzId = LagerPlatz.Key;
                SaveArtikelServiceRequest.Done = done;
                SaveArtikelServiceRequest.Artikel = artikelList;
                SaveArtikelServiceRequest.Refresh();
            }
        }

        /// <summary>
        /// Sends an empty article list with done set to true. A reply without error articles then
        /// follows the completed-save path and moves on to the next place.
        /// </summary>
        public void CurrentLagerPlatzEmpty()
        {
            ArtikelList.Clear();
            SaveArtikel(true);
        }

        /// <summary>
        /// Reads the field directly, so Inventur must be set. On success, both Inventur and
        /// InventurDaten are cleared.
        /// </summary>
        public void SetInventurGezaehlt()
        {
            SetInventurGezaehltServiceRequest.InventurId = inventur.Key;
            SetInventurGezaehltServiceRequest.Refresh();
        }

        /// <summary>
        /// Returns one Artikel for each loaded MhdOrChargeArtikel entry whose Nummer matches
        /// regardless of case, carrying that entry's MHD and Charge flags. With no match or no
        /// loaded data, it returns a single plain Artikel; null input gives an empty list. Example:
        /// loaded 'ab1' (MHD) and 'AB1' (Charge) with input 'Ab1' give two Artikel numbered 'Ab1',
        /// one MHD and one Charge.
        /// </summary>
        public List<Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var artikelList = new List<Artikel>();
            if (artikelNummer == null)
            {
                return artikelList;
            }

            // No loaded data, or no MHD/Charge list, leaves null here and skips the loop.
            var artikelgMhdOrChargeList = InventurDaten
                                             ?.MhdOrChargeArtikel
                                             ?.Where(a => a.Nummer.ToLower().Equals(artikelNummer.ToLower()));
            if (artikelgMhdOrChargeList != null)
            {
                foreach (var mhdOrChargeArtikel in artikelgMhdOrChargeList)
                {
                    var artikel = new Artikel
                                 {
                                     Nummer = artikelNummer,
                                     IsMhdArtikel = mhdOrChargeArtikel.IsMhdArtikel,
                                     IsChargeArtikel = mhdOrChargeArtikel.IsChargeArtikel
                                 };
                    artikelList.Add(artikel);
                }
            }

            if (artikelList.Count == 0)
            {
                var artikel = new Artikel
                             {
                                 Nummer = artikelNummer
                             };
                artikelList.Add(artikel);
            }

            return artikelList;
        }

        /// <summary>
        /// Unsubscribing means the request events no longer reference this domain after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StartInventurServiceRequest.OnSucceeded -= StartInventurServiceRequest_OnSucceeded;
                SelectLagerPlatzServiceRequest.OnSucceeded -= SelectLagerPlatzServiceRequest_OnSucceeded;
                SaveArtikelServiceRequest.OnSucceeded -= SaveArtikelServiceRequest_OnSucceeded;
                SetInventurGezaehltServiceRequest.OnSucceeded -= SetInventurGezaehltServiceRequest_OnSucceeded;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A null Inventur, as set after the Inventur is marked counted, sends nothing.
        /// </summary>
        private void StartInventur()
        {
            if (Inventur == null)
            {
                return;
            }

            StartInventurServiceRequest.InventurId = Inventur.Key;
            StartInventurServiceRequest.Refresh();
        }

        /// <summary>
        /// The InventurDaten setter updates LagerPlatz before the list is rebuilt, so listeners of
        /// OnInventurStarted see both the place and the list already set.
        /// </summary>
        private void StartInventurServiceRequest_OnSucceeded()
        {
            InventurDaten = StartInventurServiceRequest.Result;
            SetArtikelListWithGezaehlteArtikel();
            OnInventurStarted?.Invoke();
        }

        /// <summary>
        /// Copies only the place key, name, counted articles and target quantity into the existing
        /// InventurDaten, keeping the MHD/Charge data from the start. Requires InventurDaten to be
        /// set.
        /// </summary>
        private void SelectLagerPlatzServiceRequest_OnSucceeded()
        {
            var inventurDaten = SelectLagerPlatzServiceRequest.Result;
            InventurDaten.WarenLagerPlatzKey = inventurDaten.WarenLagerPlatzKey;
            InventurDaten.WarenLagerPlatzName = inventurDaten.WarenLagerPlatzName;
            InventurDaten.GezaehlteArtikelAufPlatz = inventurDaten.GezaehlteArtikelAufPlatz;
            InventurDaten.SollMengeAufPlatz = inventurDaten.SollMengeAufPlatz;
            SetArtikelListWithGezaehlteArtikel();

            // Needed here because copying fields does not go through the InventurDaten setter.
            UpdateLagerPlatz();
            OnLagerplatzSelected?.Invoke();
        }

        /// <summary>
        /// Builds a new WarenLagerPlatz on every call rather than changing the old one.
        /// </summary>
        private void UpdateLagerPlatz()
        {
            var inventurDaten = InventurDaten;
            if (inventurDaten == null)
            {
                LagerPlatz = null;
                return;
            }

            LagerPlatz = new WarenLagerPlatz
                         {
                             Key = inventurDaten.WarenLagerPlatzKey,
                             Name = inventurDaten.WarenLagerPlatzName
                         };
        }

        /// <summary>
        /// Throws when the row no longer matches any list entry. Only Charge, Mhd and Menge are
        /// copied; everything else on the row stays.
        /// </summary>
        private void UpdateArtikel(InventurWarenBuchungArtikel referenceArtikel, InventurWarenBuchungArtikel artikelWithUpdatedData)
        {
            lock (lockObject)
            {
                if (!ContainsArtikel(referenceArtikel))
                    throw new ArgumentException("List does not contain referenceArtikel", nameof(referenceArtikel));

                referenceArtikel.ArtikelInfo.Charge = artikelWithUpdatedData.ArtikelInfo.Charge;
                referenceArtikel.ArtikelInfo.Mhd = artikelWithUpdatedData.ArtikelInfo.Mhd;
                referenceArtikel.ArtikelInfo.Menge = artikelWithUpdatedData.ArtikelInfo.Menge;
            }
        }

        /// <summary>
        /// New rows go to the top of the list. A matching row gets the quantity added instead of a
        /// second row.
        /// </summary>
        private void InsertArtikel(InventurWarenBuchungArtikel buchungArtikel)
        {
            lock (lockObject)
            {
                if (ContainsArtikel(buchungArtikel))
                {
                    AddMengeToArtikel(buchungArtikel);
                    return;
                }

                ArtikelList.Insert(0, buchungArtikel);
            }
        }

        /// <summary>
        /// Adds the entry's quantity to the matched top-level row and copies the sum to each
        /// candidate in its group. Example: a row at 4 with two candidates plus an entry of 1.5
        /// puts all three at 5.5 and raises the event with 5.5 and the entry.
        /// </summary>
        private void AddMengeToArtikel(InventurWarenBuchungArtikel buchungArtikel)
        {
            lock (lockObject)
            {
                var artikelInList = FindArtikel(buchungArtikel);

                artikelInList.ArtikelInfo.Menge += buchungArtikel.ArtikelInfo.Menge;
                var artikelMenge = artikelInList.ArtikelInfo.Menge;
                if (artikelInList.AmbiguousArtikel != null)
                {
                    foreach (var artikel in artikelInList.AmbiguousArtikel)
                    {
                        artikel.ArtikelInfo.Menge = artikelMenge;
                    }
                }

                OnMengeOfArtikelChanged?.Invoke(artikelMenge, buchungArtikel);
            }
        }

        /// <summary>
        /// Prefers a matching row without a parent. Otherwise it returns the parent of a matching
        /// candidate, so a scan matching a candidate is credited to its group's reference row.
        /// Throws only when nothing matches.
        /// </summary>
        private InventurWarenBuchungArtikel FindArtikel(InventurWarenBuchungArtikel buchungArtikel)
        {
            lock (lockObject)
            {
                var artikelInList =
                    ArtikelList.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel) && a.Parent == null)
                    ?? ArtikelList.FirstOrDefault(a => a.EqualsWarenBuchungArtikel(buchungArtikel))?.Parent;
                if (artikelInList == null)
                    throw new ArgumentException("Artikel not in list", nameof(buchungArtikel));

                return artikelInList;
            }
        }

        /// <summary>
        /// Candidate rows count as matches too.
        /// </summary>
        private bool ContainsArtikel(InventurWarenBuchungArtikel buchungArtikel)
        {
            lock (lockObject)
            {
                return ArtikelList.Any(a => a.EqualsWarenBuchungArtikel(buchungArtikel));
            }
        }

        /// <summary>
        /// One row per counted article from InventurDaten; with no data the list becomes empty.
        /// </summary>
        private void SetArtikelListWithGezaehlteArtikel()
        {
            lock (lockObject)
            {
                var artikelList = new List<InventurWarenBuchungArtikel>();
                if (InventurDaten?.GezaehlteArtikelAufPlatz != null)
                {
                    foreach (var warenArtikel in InventurDaten.GezaehlteArtikelAufPlatz)
                    {
                        var artikel = new InventurWarenBuchungArtikel(warenArtikel);
                        artikelList.Add(artikel);
                    }
                }

                // The whole list is replaced in one step, so any entries not yet saved, any
                // error groups and the selection are thrown away.
                SelectedArtikel = null;
                ArtikelList.ReplaceRange(artikelList, true);
            }
        }

        /// <summary>
        /// The whole handler runs under the lock, so list changes from AddArtikel or
        /// DeleteSelectedArtikel cannot interleave with it.
        /// </summary>
        private void SaveArtikelServiceRequest_OnSucceeded()
        {
            lock (lockObject)
            {
                var actInventurDaten = SaveArtikelServiceRequest?.Result;
                var inventurDaten = InventurDaten;
                // Nothing happens when the reply is empty or the Inventur data was already
                // cleared.
                if (actInventurDaten == null || inventurDaten == null)
                {
                    return;
                }

                // Any other reply, including a save without done, rebuilds the list from the
                // server's counted articles and puts the error articles on top.
                if (SaveArtikelServiceRequest.Done && actInventurDaten.ErrorArtikel.Count == 0)
                {
                    AllChangesSaved = true;
                    var counttedLagerPlatzName = inventurDaten.WarenLagerPlatzName;
                    // The toast shows the sum of MengeAktuell from the server's reply, and falls
                    // back to CountedArtikel when the reply lists no articles (the server
                    // provider's maps give an empty list for none). Example: entries of 3 and 4.5
                    // give 7.5. CountedArtikel is reset afterwards whichever value was shown.
                    var countedArtikel = actInventurDaten.GezaehlteArtikelAufPlatz?.Count > 0 ? actInventurDaten.GezaehlteArtikelAufPlatz.Sum(a => a.MengeAktuell) : CountedArtikel;
                    CountedArtikel = 0;
                    // The reply carries the next place to count. Its counted articles are cleared,
                    // but ArtikelList is not rebuilt in this branch.
                    inventurDaten.WarenLagerPlatzKey = actInventurDaten.WarenLagerPlatzKey;
                    inventurDaten.WarenLagerPlatzName = actInventurDaten.WarenLagerPlatzName;
                    inventurDaten.GezaehlteArtikelAufPlatz = null;
                    UpdateLagerPlatz();

                    // True only when the remaining count drops to 0 from a known positive value.
                    // Example: 1 to 0 gives true; 0 to 0, or a null Inventur, gives false.
                    bool invetureIsDone = (Inventur?.VerbliebenePlaetze ?? 0) > 0 && actInventurDaten.VerbliebenePlaetze == 0;
                    if (Inventur != null)
                    {
                        Inventur.VerbliebenePlaetze = actInventurDaten.VerbliebenePlaetze;
                    }

                    // The place name was captured before the overwrite above, so the toast names
                    // the place just counted.
                    textBroadcastService.Broadcast(TextBroadcastType.Success, localizationProvider.Localize("Inventur_Gezaehlt_Toast", counttedLagerPlatzName, countedArtikel));
                    // OnVerbliebenePlaetzeChanged is raised first, so the new remaining count is
                    // already visible when OnCountArtikelDone fires.
                    OnVerbliebenePlaetzeChanged?.Invoke();
                    OnCountArtikelDone?.Invoke(invetureIsDone);
                }
                else
                {
                    inventurDaten.GezaehlteArtikelAufPlatz = actInventurDaten.GezaehlteArtikelAufPlatz;
                    SetArtikelListWithGezaehlteArtikel();
                    InsertErrorArtikel(actInventurDaten.ErrorArtikel);
                }
            }
        }

        /// <summary>
        /// Setting Inventur to null goes through its setter, where StartInventur returns early.
        /// Clearing InventurDaten also clears LagerPlatz.
        /// </summary>
        private void SetInventurGezaehltServiceRequest_OnSucceeded()
        {
            Inventur = null;
            InventurDaten = null;
            OnInventurSetGezaehlt?.Invoke();
        }

        /// <summary>
        /// Each error article becomes a reference row whose server error text is localized, with
        /// the raw ErrorText as default. Its candidates go in at positions 0..n-1 and the reference
        /// row at 0, giving reference, candidates in order, then older rows. A later error group
        /// lands above earlier ones.
        /// </summary>
        private void InsertErrorArtikel(List<ArtikelInventur> errorArtikel)
        {
            foreach (var artikel in errorArtikel)
            {
                var referenceArtikel = new InventurWarenBuchungArtikel(artikel)
                                       {
                                           ErrorText = localizationProvider.LocalizeServerWithDefault(artikel.ErrorRessource, artikel.ErrorText),
                                           AmbiguousArtikel = new List<InventurWarenBuchungArtikel>()
                                       };
                if (artikel.AmbiguousArtikel != null)
                {
                    for (int i = 0; i < artikel.AmbiguousArtikel.Count; i++)
                    {
                        var ambiguousArtikel = new InventurWarenBuchungArtikel(artikel.AmbiguousArtikel[i]);
                        referenceArtikel.AmbiguousArtikel.Add(ambiguousArtikel);
                        // Each candidate gets a new Image with Key -1 and bytes from a fixed
                        // Base64 constant, replacing its own Bild.
                        var image = new Image
                                    {
                                        Key = -1,
                                        Bild = Convert.FromBase64String("R0lGODlhAQABAAAAACwAAAAAAQABAAA=")
                                    };
                        ambiguousArtikel.Artikel.Bild = image;
                        ambiguousArtikel.Parent = referenceArtikel;
                        // Candidates share a localized ambiguity message, with the server's
                        // ErrorText as default.
                        ambiguousArtikel.ErrorText = localizationProvider.LocalizeWithDefault("Inventur_CountArtikel_AmbiguousArtikel", artikel.ErrorText);
                        ArtikelList.Insert(i, ambiguousArtikel);
                    }
                }

                ArtikelList.Insert(0, referenceArtikel);
            }
        }
    }
}
