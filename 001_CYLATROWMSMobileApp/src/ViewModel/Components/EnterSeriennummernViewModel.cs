/*
 * Drives a page where the user enters a set number of serial numbers for one article, by typing or
 * by Bluetooth scan, and can check them against the article's available serial numbers. Subclasses
 * supply the article, the required count, the collection to fill and the completion step.
 * OnAppearing reads these values and, when CheckVerfügbareSeriennummern is set, starts the
 * GetSeriennummernByArtikel request, whose success callback fills VerfügbareSeriennummern.
 * SubmitSeriennummer checks each entry, inserts it at the top of Seriennummern and calls
 * SeriennummernEntered once the count is reached. Every access to VerfügbareSeriennummern is
 * locked because the request callback writes to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public abstract class EnterSeriennummernViewModel : PageViewModel
    {
        private string mengentext;
        private string seriennummer;
        private ObservableCollection<EnteredSeriennummer> seriennummern;

        /// <summary>
        /// Set when a submit arrives before the available serial numbers have loaded, so the
        /// success callback can run that submit again. It is cleared on each appearance and after
        /// the repeat.
        /// </summary>
        private bool submitSeriennummerWhenVerfügbareSeriennummernLoaded;

        protected EnterSeriennummernViewModel([NotNull] IPageViewModelParams parameters, [NotNull] IGetSeriennummernByArtikel getSeriennummernByArtikel)
            : base(parameters)
        {
            GetSeriennummernByArtikel =
                getSeriennummernByArtikel ?? throw new ArgumentNullException(nameof(getSeriennummernByArtikel));

            DoPlayReadySoundOnAppearing = true;

            Title = LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_Title");
            SeriennummerTitle = LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_Seriennummer");
            SubmitSeriennummerButtonText =
                LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_SubmitSeriennummer_Button_Text");
            ErfasstTitle = LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_Erfasst_Title");
            DeleteButtonText = LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_Delete_Button_Text");

            SubmitSeriennummerCommand = CreateCommand(SubmitSeriennummer, nameof(SubmitSeriennummerCommand));
            // The command parameter must be an EnteredSeriennummer. The item is removed from the
            // list that Seriennummern returns.
            DeleteCommand = CreateCommand(o => Seriennummern.Remove((EnteredSeriennummer) o),
                nameof(DeleteCommand));

            VerfügbareSeriennummern = new ObservableRangeCollection<string>();
        }

        public string SeriennummerTitle { get; }

        public string SubmitSeriennummerButtonText { get; }

        public string ErfasstTitle { get; }

        public string DeleteButtonText { get; }

        public string Mengentext
        {
            get => mengentext;
            private set => Set(ref mengentext, value);
        }

        public string Seriennummer
        {
            get => seriennummer;
            set
            {
                Set(ref seriennummer, value);
                // The submit command's CanExecute is evaluated again on every change of the typed
                // text.
                SubmitSeriennummerCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Created on first access through GetSeriennummern and then cached. Reset clears the
        /// cache, so the next access asks the subclass again.
        /// </summary>
        public ObservableCollection<EnteredSeriennummer> Seriennummern =>
            seriennummern ?? (seriennummern = GetSeriennummern());

        public ObservableRangeCollection<string> VerfügbareSeriennummern { get; }

        public RelayCommand SubmitSeriennummerCommand { get; }
        public RelayCommand DeleteCommand { get; }

        [NotNull]
        public IGetSeriennummernByArtikel GetSeriennummernByArtikel { get; }

        public int MengeSeriennummern { get; private set; }

        protected Artikel Artikel { get; private set; }

        /// <summary>
        /// When false, no request is made and any non-empty, non-duplicate entry within the count
        /// is accepted.
        /// </summary>
        protected bool CheckVerfügbareSeriennummern { get; set; }

        public override void Reset()
        {
            base.Reset();

            Seriennummer = string.Empty;
            // Only the cached reference is dropped; the collection the subclass returned is not
            // cleared here.
            seriennummern = null;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            Artikel = GetCurrendArtikel();
            // Without an article there is nothing to enter numbers for, so the page goes back one
            // step and requests no focus.
            if (Artikel == null)
            {
                DesiredFocusIdentifier = null;

                NavigationService.GoBack(1);
            }
            else
            {
                DesiredFocusIdentifier = nameof(Seriennummer);

                MengeSeriennummern = GetMengeSeriennummern();

                SetMengenText();

                if (CheckVerfügbareSeriennummern)
                {
                    lock (VerfügbareSeriennummern)
                    {
                        VerfügbareSeriennummern.Clear();
                        // Clears any submit parked during an earlier appearance, so it cannot fire
                        // against the new request's result.
                        submitSeriennummerWhenVerfügbareSeriennummernLoaded = false;
                        GetSeriennummernByArtikel.ArtikelId = Artikel.Key;
                        // OnDisappearing removes these handlers again, so each appearance holds
                        // one subscription. Without that pairing, every later appearance would add
                        // the handler once more.
                        GetSeriennummernByArtikel.OnSucceeded += GetSeriennummernByArtikelOnOnSucceeded;
                        GetSeriennummernByArtikel.OnThrewException += ExceptionHandler.HandleException;
                        GetSeriennummernByArtikel.Refresh();
                    }
                }
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            GetSeriennummernByArtikel.OnSucceeded -= GetSeriennummernByArtikelOnOnSucceeded;
            GetSeriennummernByArtikel.OnThrewException -= ExceptionHandler.HandleException;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // A scan replaces the typed text and submits at once, through the same checks as the
            // button.
            Seriennummer = input;
            SubmitSeriennummerCommand.ExecuteIfCan();
        }

        protected void SubmitSeriennummer()
        {
            // When the count is already reached, submit acts as a confirmation and finishes the
            // entry instead of adding another number.
            if (Seriennummern.Count >= MengeSeriennummern)
            {
                SeriennummernEntered();
                return;
            }

            if (string.IsNullOrWhiteSpace(Seriennummer))
            {
                return;
            }

            // The comparison is an exact, case-sensitive string equality.
            if (Seriennummern.Any(s => s.Nummer == Seriennummer))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_Error_Duplicate_Seriennummer"));
                return;
            }

            if (Seriennummern.Count + 1 <= MengeSeriennummern)
            {
                ObservableRangeCollection<string> verfügbareSeriennummern;
                lock (VerfügbareSeriennummern)
                {
                    verfügbareSeriennummern = VerfügbareSeriennummern;
                }

                // While checking, an empty list is taken to mean the request has not returned yet.
                // The submit is parked and replayed from GetSeriennummernByArtikelOnOnSucceeded.
                if (CheckVerfügbareSeriennummern && verfügbareSeriennummern.Count == 0)
                {
                    submitSeriennummerWhenVerfügbareSeriennummernLoaded = true;
                    return;
                }

                // The number is accepted when checking is off, when the loaded list contains the
                // entry "#$KEINE$#", or when the typed number is in the list. Otherwise the user
                // sees an error and a choice among the available numbers. Example: with the list
                // ["A1","A2"], typing "A1" inserts it and removes it from the list, while typing
                // "B9" opens the action sheet.
                if (!(CheckVerfügbareSeriennummern && verfügbareSeriennummern.All(s => s != "#$KEINE$#")) ||
                    verfügbareSeriennummern.Any(s => s == Seriennummer))
                {
                    InsertSeriennummer(Seriennummer);
                }
                else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error,
                        LocalizationProvider.Localize(
                            "Wareneingang_EnterSeriennummern_Error_Not_Existing_Seriennummer_short", Seriennummer));

                    var actionSheetButtons = new List<ActionSheetButton>();
                    // Each button stores the Seriennummer text as it stands when tapped as Nummer,
                    // and the chosen available number as OldNummer. It then checks for completion
                    // itself, because this method returns before reaching that check.
                    foreach (var seriennummer in verfügbareSeriennummern)
                    {
                        actionSheetButtons.Add(new ActionSheetButton(seriennummer,
                            () =>
                            {
                                InsertSeriennummer(Seriennummer, seriennummer);
                                CheckSeriennummerComplete();
                            }));
                    }

                    ActionSheetService.DisplayActionSheet(
                        LocalizationProvider.Localize(
                            "Wareneingang_EnterSeriennummern_Error_Not_Existing_Seriennummer_long", Seriennummer),
                        new ActionSheetButton(
                            LocalizationProvider.Localize("Wareneingang_SelectSeriennummern_Cancel")),
                        null,
                        actionSheetButtons.ToArray());

                    return;
                }
            }

            // Example: MengeSeriennummern is 3 and two numbers are entered; inserting a third
            // brings the count to 3, so SeriennummernEntered runs.
            CheckSeriennummerComplete();
        }

        private void SetMengenText()
        {
            Mengentext = LocalizationProvider.Localize("Wareneingang_EnterSeriennummern_MengeText",
                MengeSeriennummern,
                Artikel?.Name);
        }

        private void InsertSeriennummer(string newNummer, string oldNummer = null)
        {
            // New entries go to index 0, so the latest scan is shown first.
            Seriennummern.Insert(0, new EnteredSeriennummer
            {
                ArtikelKey = Artikel.Key,
                Nummer = newNummer,
                OldNummer = oldNummer ?? newNummer
            });
            Seriennummer = string.Empty;
            lock (VerfügbareSeriennummern)
            {
                // The used available number is removed so it cannot be matched or offered again.
                // For a direct match, newNummer and the removed number are the same.
                VerfügbareSeriennummern.Remove(oldNummer ?? newNummer);
            }
        }

        private void CheckSeriennummerComplete()
        {
            if (Seriennummern.Count >= MengeSeriennummern)
            {
                SeriennummernEntered();
            }
        }


        /// <summary>
        /// Runs when the request succeeds. It replaces the whole available list with the Nummer of
        /// each result, then replays a parked submit through the command, so CanExecute still
        /// applies.
        /// </summary>
        private void GetSeriennummernByArtikelOnOnSucceeded()
        {
            lock (VerfügbareSeriennummern)
            {
                VerfügbareSeriennummern.ReplaceRange(GetSeriennummernByArtikel.ResultList
                    .Select(s => s.Nummer)
                    .ToList());

                if (submitSeriennummerWhenVerfügbareSeriennummernLoaded)
                {
                    submitSeriennummerWhenVerfügbareSeriennummernLoaded = false;
                    SubmitSeriennummerCommand.ExecuteIfCan();
                }
            }
        }

        /// <summary>
        /// Hooks for subclasses: GetSeriennummern supplies the list that entries go into,
        /// GetMengeSeriennummern the required count, GetCurrendArtikel the article (null sends the
        /// page back) and SeriennummernEntered the step run once the count is reached.
        /// </summary>
        protected abstract ObservableCollection<EnteredSeriennummer> GetSeriennummern();

        protected abstract int GetMengeSeriennummern();

        protected abstract Artikel GetCurrendArtikel();

        protected abstract void SeriennummernEntered();
    }
}
