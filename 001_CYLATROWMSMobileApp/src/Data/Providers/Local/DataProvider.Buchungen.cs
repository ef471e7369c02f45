namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
    using CYLATRO.WMS.MobileApp.Model.Result;
    using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CYLATRO.WMS.MobileApp.Model.Benutzer;
    using CYLATRO.WMS.MobileApp.Model.Seriennummer;
    using CYLATRO.WMS.MobileApp.Model.Bestellung;
    using CYLATRO.WMS.MobileApp.Model.Vorgabe;
    using CYLATRO.WMS.MobileApp.Model.Picklisten;

    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Finds all articles and gebinde that matches artikelspeicher
        /// </summary>
        /// <param name="artikelSpeicher">The Number, barcode or article name to search for</param>
        /// <param name="unscharfeSuche">Also finds articles that contain it (see ArtikelMatchesKeyword)</param>
        /// <returns>A list of <see cref="Artikel"/> that match the given parameter</returns>
        public List<Artikel> FindArtikelByArtikelSpeicher(string artikelSpeicher, bool unscharfeSuche = false)
        {
            // Each match is returned as a new Artikel filled from the stored one by
            // AssignValuesFrom, rather than the list entry itself.
            var resultList = this.ArtikelList.Where(a => this.ArtikelMatchesKeyword(a, artikelSpeicher, unscharfeSuche)).Select(a => { var artikel = new Artikel(); artikel.AssignValuesFrom(a); return artikel; }).ToList();
            // A gebinde is found only by an exact barcode match. It yields its single article with
            // the gebinde's Faktor, so an article matched directly and through a gebinde appears
            // once for each match.
            foreach (var item in this.gebindeList.Where(g => g.Barcode == artikelSpeicher))
            {
                var artikel = new Artikel();
                artikel.AssignValuesFrom(item.EinzelArtikel);
                artikel.Faktor = item.Faktor;
                resultList.Add(artikel);
            }

            return resultList;
        }

        /// <summary>
        /// Determines wheter an <see cref="Artikel"/> object matches the keyword or not
        /// </summary>
        /// <param name="a">The <see cref="Artikel"/> from the stored list of items</param>
        /// <param name="keyword">The input keyword e.g. a Number or a barcode</param>
        /// <param name="unscharfeSuche">Option to search named or barcoded article for partial matches</param>
        /// <param name="includeGebinde">Determines wheter includes gebinde or only to be performed on single articles</param>
        /// <returns>True, if the article matches the keyword</returns>
        public bool ArtikelMatchesKeyword(Artikel a, string keyword, bool unscharfeSuche = false, bool includeGebinde = false)
        {
            // Check all matching cases for the keyword. Not case sensitive.
            if (keyword == null || a.Nummer?.ToLower() == keyword.ToLower() || a?.Barcode == keyword.ToLower() || a.Name.ToLower().Equals(keyword.ToLower()))
            {
                // A null keyword matches every article, so a null search returns the whole article
                // list.
                return true;
            }

            // A partial match of number, name or barcode needs unscharfeSuche and more than 3
            // characters: "milk" searches, "mil" does not. The null check above has already
            // returned, so Length is safe here.
            if (unscharfeSuche && keyword.Length > 3 && new[] { a.Nummer, a.Name, a.Barcode }.Any(t => t?.ToLower().Contains(keyword.ToLower()) == true))
            {
                return true;
            }

            // The gebinde barcode is compared as given, without lower-casing.
            if (includeGebinde && gebindeList.Any(g => g.EinzelArtikel.Key == a.Key && g.Barcode == keyword))
            {
                return true;
            }

            return false;
        }

        public BenutzerForFake GetUser(string loginName)
        {
            // The login name must match exactly, including case. Returns null when no user
            // matches.
            return this.users.FirstOrDefault(u => u.LoginName.Equals(loginName));
        }

        public BoxenTauschenActionResult BoxenTauschen(int firstBoxId, int secondBoxId)
        {
            WarenLagerPlatzForFake fromBox = this.GetBox(firstBoxId);
            WarenLagerPlatzForFake toBox = this.GetBox(secondBoxId);
            if (fromBox == null || toBox == null)
            {
                return new BoxenTauschenActionResult(InputErrorCode.BoxInvalid);
            }

            // This is taken before the swap. It is true only when both boxes were empty.
            bool areBoxesEmpty = fromBox.Artikel.Count == 0 && toBox.Artikel.Count == 0;
            // Three-way swap: tmp must take toBox's values before toBox is overwritten, or fromBox
            // would get its own values back.
            var tmp = new WarenLagerPlatzForFake();
            tmp.AssignBoxenTauschenValuesFrom(toBox);
            toBox.AssignBoxenTauschenValuesFrom(fromBox);
            fromBox.AssignBoxenTauschenValuesFrom(tmp);
            // The list positions follow their orders into the other box.
            foreach (var position in this.picklisten.SelectMany(p => p.Positionen).Where(p => p.BoxPlatzKey == fromBox.Key || p.BoxPlatzKey == toBox.Key))
            {
                var box = position.BoxPlatzKey == fromBox.Key ? toBox : fromBox;
                position.BoxPlatzKey = box.Key;
                position.BoxPlatzName = box.Name;
            }

            return new BoxenTauschenActionResult(
                    new BoxenTauschenResult
                    {
                        FromBoxPlatz = BoxPlatzFromLagerPlatz(fromBox),
                        ToBoxPlatz = BoxPlatzFromLagerPlatz(toBox),
                        AreBoxesEmpty = areBoxesEmpty
                    });
        }

        public bool BoxenUmpacken(int sourceBoxId, int targetBoxId, out Model.Result.InputErrorCode errorCode)
        {
            var sourceBox = this.GetBox(sourceBoxId);
            // The target is looked up in defaultBoxenPlatz, while the source uses GetBox.
            var targetBox = this.defaultBoxenPlatz.GetBox(targetBoxId);

            // in der richtigen version sollten diese checks nicht nötig sein, da die ui daten (gescannte boxen) geprüft werden sollten
            if (sourceBox == null || targetBox == null)
            {
                errorCode = InputErrorCode.BoxInvalid;
                return false;
            }

            // A repack keeps what the target box already held: those rows are added back.
            var artikelInTargetBox = targetBox.Artikel.ToList();
            // The values are copied before the source is cleared. Reversing the two steps would
            // move an empty box.
            targetBox.AssignBoxenTauschenValuesFrom(sourceBox);
            foreach (var artikel in artikelInTargetBox)
            {
                targetBox.GetOrCreateArtikel(artikel, artikel.ChargeNummer, artikel.Mhd).MengeAktuell += artikel.MengeAktuell;
            }
            sourceBox.ClearBox();
            errorCode = InputErrorCode.None;
            return true;
        }

        /// <summary>
        /// Holt die Vorgabe für einen Artikel zurück
        /// </summary>
        /// <param name="artikelId">Der mit der response verknüpfte Artikel</param>
        /// <returns>Die Vorgabe</returns>
        public Vorgabe GetVorgabeByArtikel(int artikelId)
        {
            var warenLagerPlaetze = Lagerplaetze.Where(l => l.VorgabeArtikel.Any(a => a.Key == artikelId)).ToList();

            // With exactly one location holding the Vorgabe, that location's name is returned.
            if (warenLagerPlaetze.Count == 1)
            {
                return new Vorgabe() { ArtikelKey = artikelId, LagerPlatzName = warenLagerPlaetze.First().Name };
            }

            // Takes the first area whose locations all hold the Vorgabe, or null if none does.
            // With no matching locations, only an area without locations qualifies.
            var bereich = WarenLagerBereiche.FirstOrDefault(w => w.LagerPlaetze.All(l => warenLagerPlaetze.Any(l1 => l.Key == l1.Key)));
            return new Vorgabe() { ArtikelKey = artikelId, LagerBereich = bereich };
        }

        /// <summary>
        /// Führt den Call aus, um die box auf einem Kommissionierwagen zu befüllen
        /// </summary>
        /// <param name="pickliste">Die Pickliste, deren Position befüllt wird</param>
        /// <param name="artikelInfo">Die Artikel Info aus welcher der Status und die Buchung des Artikels hervorgeht</param>
        public void FuelleBox(PicklisteForFake pickliste, BoxenFuellenArtikelInfo artikelInfo)
        {
            // FirstOrDefault results are dereferenced below. The position and the cart row must
            // exist, or a NullReferenceException is thrown.
            var position = pickliste.Positionen.FirstOrDefault(pos => pos.Bestellung.Key == artikelInfo.BestellungKey && pos.Artikel.Nummer == artikelInfo.Artikel);
            // Only cart rows with stock left and the same charge and MHD are taken.
            var artikel = defaultPickwagen.Artikel.FirstOrDefault(a => a.Key == position.Artikel.Key && a.ChargeNummer == artikelInfo.Charge && a.Mhd.Equals(artikelInfo.Mhd) && a.MengeAktuell > 0);
            // The amount returned by RemoveArtikel is booked into the box, not artikelInfo.Menge.
            var removedMenge = defaultPickwagen.RemoveArtikel(artikel, artikelInfo.Menge);
            // The box comes with the request, since a swap may have given the order another box.
            var platzArtikel = defaultBoxenPlatz.GetBox(artikelInfo.BoxPlatzKey).GetOrCreateArtikel(position.Artikel, artikelInfo.Charge, artikelInfo.Mhd);
            // The box row takes its order key from the cart row it was filled from.
            platzArtikel.BestellungKey = artikel.BestellungKey;
            platzArtikel.MengeAktuell += removedMenge;
        }


        public List<BoxPlatzUmlagern> GetBoxUmpackenListe(KommissionierwagenForFake kommissionierwagen)
        {
            var boxenZuordnungen = new List<BoxPlatzUmlagern>();
            // Only boxes with an assigned order, status BestellungZugewiesen and stock left are
            // listed.
            var boxenWithBestellungAndMenge = kommissionierwagen.Boxen.Where(b => b.BestellungKey > 0 &&
                                                                             b.BoxPlatzStatus == BoxPlatzStatus.BestellungZugewiesen && b.MengeAktuell() > 0);
            foreach (var sourceBox in boxenWithBestellungAndMenge)
            {
                var targetBox = defaultBoxenPlatz.GetBoxForBestellung(this.bestellungen.First(b => b.Key == sourceBox.BestellungKey));
                var boxZuordnung = new BoxPlatzUmlagern()
                {
                    QuellBox = BoxPlatzFromLagerPlatz(sourceBox),
                    ZielBox = BoxPlatzFromLagerPlatz(targetBox)
                };
                boxenZuordnungen.Add(boxZuordnung);
            }

            return boxenZuordnungen;
        }

        /// <summary>
        /// Takes a <see cref="EinlagerungForFake"/> object with all necessary informations and is able to
        /// chose the warenLagerPlatz that the articles should be stored or pick the defined warenLagerPlatz
        /// based on the arguments.
        /// </summary>
        /// <param name="einlagerung">The <see cref="EinlagerungForFake"/> object with all necessary
        /// informations to complete the process
        /// </param>
        /// <returns><see cref="SammelBuchungActionResult"/></returns>
        public SammelBuchungActionResult PerformEinlagerung(EinlagerungForFake einlagerung)
        {
            // Find the defined warenlagerplatz
            var warenLagerPlatzFromDb = this.lagerplaetze.First(l => l.Key.Equals(einlagerung.WarenLagerPlatzKey));

            // Lager gefunden?
            if (warenLagerPlatzFromDb.Name == "20")
            {
                // An unknown key throws from First before this check. Only a location named "20"
                // yields LagerplatzNotFound.
                return new SammelBuchungActionResult(InputErrorCode.LagerplatzNotFound);
            }

            // Show the result after the einlagerung process
            var sammelResult = new EinlagerungResult
            {
                ErfolgreichGebucht = new List<EinlagerungSuccesfull>(),
                FehlerBeiArtikelEingabe = new List<ArtikelError>(),
                WarenLagerPlatzKey = warenLagerPlatzFromDb.Key,
                WarenLagerPlatzName = warenLagerPlatzFromDb.Name
            };

            var errors = new List<ArtikelErrorActionResult>();
            var vorgegebeneLieferantenBestellungKey = einlagerung.LieferantenBestellungKey;
            for (int i = 0; i < einlagerung.Artikel.Count; i++)
            {
                var artikelInfoWithSeriennummer = einlagerung.Artikel[i];

                LieferantenBestellungForFake lieferantenBestellung = null;
                if (vorgegebeneLieferantenBestellungKey != 0)
                {
                    // With an explicit order key, the supplier is taken from that order and
                    // written back.
                    lieferantenBestellung = lieferantenBestellungen.First(b => b.Key.Equals(einlagerung.LieferantenBestellungKey));
                    einlagerung.LieferantKey = lieferantenBestellung.LieferantenKey;
                }
                else
                {
                    // Without an order key, the oldest order of the supplier with undelivered
                    // quantity of this article is chosen. First throws if there is none.
                    lieferantenBestellung = lieferantenBestellungen.Where(b =>
                        b.LieferantenKey.Equals(einlagerung.LieferantKey) && b.Artikel.Any(a =>
                            a.MengeGeliefert < a.Menge && a.Key.Equals(artikelInfoWithSeriennummer.Key))).OrderBy(b => b.Erstellt).First();
                    // The chosen key is written back. Later items still choose their own order
                    // in this branch.
                    einlagerung.LieferantenBestellungKey = lieferantenBestellung.Key;
                }

                var artikelFromDb = ArtikelList.First(a => a.Key.Equals(artikelInfoWithSeriennummer.Key));

                if (artikelInfoWithSeriennummer.Seriennummern != null && artikelInfoWithSeriennummer.Seriennummern.Count > 0)
                {
                    // A non-empty list is added to the stored serial numbers (an article without
                    // any gets a new list). Null or empty keeps the existing ones.
                    artikelFromDb.Seriennummern = (artikelFromDb.Seriennummern ?? new List<string>()).Concat(artikelInfoWithSeriennummer.Seriennummern.Select(s => s.Nummer)).ToList();
                }

                // MHD prüfen, falls der MHD Tag bereits um ist oder ein gesetztes Haltbarkeitsdatum bei einem Artikel überschritten wird.
                if (artikelFromDb.IsMhdArtikel && artikelInfoWithSeriennummer.Mhd < DateTime.Today.Date)
                {
                    var errorInfo = new ArtikelError
                    {
                        ListIndex = i,
                        Key = artikelInfoWithSeriennummer.Key,
                        ErrorText = "MHD überschritten",
                        ErrorRessource = "MHD_exceeded"
                    };
                    // ListIndex ties the error to the input position. Nothing is booked for this
                    // item.
                    errors.Add(new ArtikelErrorActionResult(errorInfo, InputErrorCode.MhdExceeded));
                    continue;
                }

                var artikelWarenLagerPlatzItemFromDb = GetOrCreateArtikelAufWarenLagerPlatz(warenLagerPlatzFromDb, artikelFromDb, artikelInfoWithSeriennummer.Charge, artikelInfoWithSeriennummer.Mhd);
                var menge = artikelInfoWithSeriennummer.Menge;
                artikelWarenLagerPlatzItemFromDb.MengeAktuell += menge;
                // Throws if the chosen order does not contain the article, which can happen when
                // the order key was given explicitly.
                var lieferantenBestellungArtikel = lieferantenBestellung.Artikel.First(a => a.Key.Equals(artikelInfoWithSeriennummer.Key));
                lieferantenBestellungArtikel.MengeGeliefert += menge;
                sammelResult.ErfolgreichGebuchteMenge += menge;
                sammelResult.ErfolgreichGebucht.Add(new EinlagerungSuccesfull { ListIndex = i,
                    ArtikelKey = lieferantenBestellungArtikel.Key,
                    ArtikelNummer = lieferantenBestellungArtikel.Nummer, Menge = menge });
            }

            // The einlagerung is recorded with the filled-in keys even if every item failed.
            this.einlagerungen.Add(einlagerung);
            return new SammelBuchungActionResult(sammelResult, errors);
        }

        public SammelBuchungActionResult PerformUmlagerung(int quellplatzId, int zielplatzId, SammelWarenBuchung umlagerung)
        {
            var buchungResult = new EinlagerungResult();

            // Find the defined warenlagerplatz
            var quellPlatzFromDb = this.lagerplaetze.First(l => l.Key.Equals(quellplatzId));
            var zielPlatzFromDb = this.lagerplaetze.First(l => l.Key.Equals(zielplatzId));

            // The source is not checked against "20". An unknown key for either location throws
            // from First.
            if (zielPlatzFromDb.Name == "20")
            {
                return new SammelBuchungActionResult(InputErrorCode.LagerplatzNotFound);
            }

            buchungResult.ErfolgreichGebucht = new List<EinlagerungSuccesfull>();
            buchungResult.FehlerBeiArtikelEingabe = new List<ArtikelError>();
            buchungResult.WarenLagerPlatzKey = zielPlatzFromDb.Key;
            buchungResult.WarenLagerPlatzName = zielPlatzFromDb.Name;

            var errors = new List<ArtikelErrorActionResult>();
            for (int i = 0; i < umlagerung.Artikel.Count; i++)
            {
                var artikel = umlagerung.Artikel[i];
                var artikelFromDb = ArtikelList.First(a => a.Key.Equals(artikel.Key));

                // MHD prüfen, falls der MHD Tag bereits um ist oder ein gesetztes Haltbarkeitsdatum bei einem Artikel überschritten wird.
                if (artikelFromDb.IsMhdArtikel && artikel.Mhd < DateTime.Today.Date)
                {
                    var errorInfo = new ArtikelError
                    {
                        ListIndex = i,
                        Key = artikel.Key,
                        ErrorText = "MHD überschritten",
                        ErrorRessource = "MHD_exceeded"
                    };
                    errors.Add(new ArtikelErrorActionResult(errorInfo, InputErrorCode.MhdExceeded));
                    continue;
                }

                // The source row is the one with the booking's charge and MHD.
                var artikelAufQuellPlatzFromDb = GetArtikelAufWarenLagerPlatz(quellPlatzFromDb, artikelFromDb, artikel.Charge, artikel.Mhd);

                // Prüfen, ob der Artikel auf dem Lagerplatz liegt
                if (artikelAufQuellPlatzFromDb == null)
                {
                    var errorInfo = new ArtikelError
                    {
                        ListIndex = i,
                        Key = artikel.Key,
                        ErrorText = String.Format("{0} liegt nicht auf {1}", artikelFromDb.Name, quellPlatzFromDb.Name),
                        ErrorRessource = "Stock_error"
                    };
                    errors.Add(new ArtikelErrorActionResult(errorInfo, InputErrorCode.StockError));
                    continue;
                }

                // The amount returned by RemoveArtikel is booked on the target, not the requested
                // Menge.
                var menge = quellPlatzFromDb.RemoveArtikel(artikelAufQuellPlatzFromDb, artikel.Menge, true);

                // The target row is keyed by the same charge and MHD.
                var artikelAufZielPlatz = GetOrCreateArtikelAufWarenLagerPlatz(zielPlatzFromDb, artikelFromDb, 
                    artikel.Charge, artikel.Mhd);
                artikelAufZielPlatz.MengeAktuell += menge;
                buchungResult.ErfolgreichGebuchteMenge += menge;

                buchungResult.ErfolgreichGebucht.Add(new EinlagerungSuccesfull
                {
                    ListIndex = i,
                    ArtikelKey = artikelFromDb.Key,
                    ArtikelNummer = artikelFromDb.Nummer,
                    Menge = menge
                });
            }

            return new SammelBuchungActionResult(buchungResult, errors);
        }
    }
}
