/*
 * Keeps an in-memory warehouse model and runs stock bookings, box lookups, replenishment lists and
 * one-time seeding against it. Bookings find a storage place and an article in the held lists,
 * then change the quantity of the matching article entry on that place. Box lookups search the
 * boxes of every picking cart first and fall back to the default box place. InitializeData seeds
 * all lists once under a lock, and later seeding steps read data that earlier steps built.
 * SetArtikelzustand is built from a minus booking on the source article followed by a plus booking
 * on the target article.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider {

        #region Methods

        #region Public Methods
        /// <summary>
        /// Posts an incoming quantity onto a storage place and reports the place, the article and
        /// the quantity now on the place. First throws if the place key or article key is not in
        /// the held lists.
        /// </summary>
        public WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung) {

            WarenBuchungSuccessfull warenBuchungSuccessfull = new WarenBuchungSuccessfull();

            WarenLagerPlatzForFake warenLagerPlatz = lagerplaetze.First(l => l.Key.Equals(lagerPlatzKey));

            // A place whose name is exactly "20" is rejected with the same not-found message, even
            // though it was found.
            if(warenLagerPlatz.Name == "20") {
                throw new DataProviderException("Lagerplatz nicht gefunden!");
            }

            warenBuchungSuccessfull.WarenLagerPlatzKey = warenLagerPlatz.Key;
            warenBuchungSuccessfull.WarenLagerPlatzName = warenLagerPlatz.Name;

            WarenBuchungArtikelInfoWithArtikelKey artikelInfo = warenBuchung.ArtikelInfo;

            // Fake ArtikelList
            ArtikelForFake artikel = ArtikelList.First(a => a.Key.Equals(artikelInfo.Key));

            // Only articles that require a best-before date are checked; a date before today, such
            // as yesterday, raises ForbiddenContentException before anything is changed.
            if(artikel.IsMhdArtikel) {
                if(artikelInfo.Mhd < DateTime.Today.Date) {
                    throw new ForbiddenContentException("MHD überschritten");
                }
            }

            warenBuchungSuccessfull.ArtikelKey = artikel.Key;
            warenBuchungSuccessfull.ArtikelNummer = artikel.Nummer;
            warenBuchungSuccessfull.IsTeilbar = artikel.IsTeilbar;

            // The entry is matched by place, article, charge and best-before date, so the same
            // article with a different charge gets its own entry.
            ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerPlatz = GetOrCreateArtikelAufWarenLagerPlatz(warenLagerPlatz, artikel, artikelInfo.Charge, artikelInfo.Mhd);

            // The quantity is added to the returned entry itself, so the response below shows the
            // total after this booking and not only the amount booked.
            artikelAufLagerPlatz.MengeAktuell += artikelInfo.Menge;

            // Fake object to be sent back
            warenBuchungSuccessfull.MengeAktuell = artikelAufLagerPlatz.MengeAktuell;

            return warenBuchungSuccessfull;
        }

        public WarenLagerPlatzForFake GetBox(int id) {
            return GetBox(b => b.Key == id);
        }

        /// <summary>
        /// Wraps each cart as a storage place with the cart's key, name and boxes so GetBoxAllInfo
        /// can search it, and returns the first cart with a match. Carts are searched in list
        /// order, and the default box place only when no cart matches.
        /// </summary>
        public BoxPlatzAllInfo GetBoxPlatzAllInfo(Func<WarenLagerPlatzForFake, bool> selector) {

            foreach(KommissionierwagenForFake wagen in kommissionierwagen) {
                BoxPlatzAllInfo gefundeneBox = GetBoxAllInfo(new WarenLagerPlatzForFake() { Key = wagen.Key, Name = wagen.Name, Boxen = wagen.Boxen }, selector);
                if(gefundeneBox != null) {
                    return gefundeneBox;
                }
            }

            return GetBoxAllInfo(defaultBoxenPlatz, selector);
        }

        /// <summary>
        /// Returns the first box that matches the selector, searching carts in list order and then
        /// the default box place; returns null when nothing matches.
        /// </summary>
        public WarenLagerPlatzForFake GetBox(Func<WarenLagerPlatzForFake, bool> selector) {
            foreach(KommissionierwagenForFake wagen in kommissionierwagen) {
                WarenLagerPlatzForFake gefundeneBox = wagen.Boxen.FirstOrDefault(selector);
                if(gefundeneBox != null) {
                    return gefundeneBox;
                }
            }

            return defaultBoxenPlatz.Boxen.FirstOrDefault(selector);
        }

        /// <summary>
        /// Collects every matching box instead of the first one, with cart boxes ahead of
        /// default-place boxes; an empty list means no match.
        /// </summary>
        public List<WarenLagerPlatzForFake> GetBoxen(Func<WarenLagerPlatzForFake, bool> selector) {

            List<WarenLagerPlatzForFake> boxenFound = new List<WarenLagerPlatzForFake>();

            foreach(KommissionierwagenForFake wagen in kommissionierwagen) {
                boxenFound.AddRange(wagen.Boxen.Where(selector));
            }

            boxenFound.AddRange(defaultBoxenPlatz.Boxen.Where(selector));

            return boxenFound;
        }


        /// <summary>
        /// Builds label and value pairs for display in a fixed order; a null article gives an empty
        /// list. The four flags are shown as "Ja" or "Nein".
        /// </summary>
        public List<ArtikelDetail> GetArtikelDetails(Artikel artikel) {

            List<ArtikelDetail> details = new List<ArtikelDetail>();

            if(artikel != null) {
                details.Add(new ArtikelDetail("cArtNr", "Artikelnummer", artikel.Nummer));
                details.Add(new ArtikelDetail("cName", "Artikelname", artikel.Name));
                details.Add(new ArtikelDetail("cBarcode", "EAN", artikel.Barcode));
                details.Add(new ArtikelDetail("nCharge", "Chargenpflichtig", artikel.IsChargeArtikel ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("nMHD", "MHD-Pflicht", artikel.IsMhdArtikel ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("nSeriennummernVerfolgung", "Seriennummerverfolgung", artikel.IsSeriennummerverfolgung ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("cTeilbar", "Teilbar", artikel.IsTeilbar ? "Ja" : "Nein"));
            }

            return details;
        }

        /// <summary>
        /// Moves a quantity of an article to another condition on the same place. A stock entry
        /// only ever belongs to one article record, so a change of condition is done as a minus
        /// booking on the current article and a plus booking on the article for the new condition.
        /// </summary>
        public WarenBuchungSuccessfull SetArtikelzustand(int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung) {

            ArtikelForFake artikel = artikelList.First(a => a.Key == warenBuchung.ArtikelInfo.Key);

            // Check if there is already an artikel with the same barcode and the new zustand
            ArtikelForFake artikelZustandNew = artikelList.FirstOrDefault(a => a.Barcode == artikel.Barcode && a.ZustandId.Key == artikelZustand);

            // Delete all serial numbers, that are moved
            foreach(EnteredSeriennummer seriennummer in warenBuchung.Seriennummern) {
                // The entered old serial numbers are taken off the source article so they are no
                // longer listed there after the move.
                if(artikel.Seriennummern != null && artikel.Seriennummern.Count > 0) {
                    artikel.Seriennummern.Remove(artikel.Seriennummern.FirstOrDefault(s => s == seriennummer.OldNummer));
                }
            }

            // Artikel with new zustand not found, create new one
            if(artikelZustandNew == null) {

                Zustand zustand = ZutandList.First(z => z.Key == artikelZustand);
                artikelZustandNew = new ArtikelForFake();
                artikelZustandNew.AssignValuesFrom(artikel);
                // The copy gets a number such as "A100 - Defekt" for condition "Defekt", which
                // keeps it apart from the source article that shares its barcode. Its serial
                // numbers are the new numbers entered for the move.
                artikelZustandNew.Nummer = string.Format("{0} - {1}", artikelZustandNew.Nummer, zustand.Name);
                artikelZustandNew.ZustandId = zustand;
                artikelZustandNew.Seriennummern = warenBuchung.Seriennummern.Select(s => s.Nummer).ToList();
                AddArtikel(artikelZustandNew);
            }

            // The minus booking runs before the plus booking, and both use the quantity, charge
            // and best-before date entered for the move.
            PerformMinusbuchung(lagerPlatzKey, warenBuchung);

            WarenBuchungSuccessfull warenBuchungSuccessful = PerformPlusbuchung(lagerPlatzKey, artikelZustandNew, warenBuchung.ArtikelInfo.Menge, warenBuchung.ArtikelInfo.Charge, warenBuchung.ArtikelInfo.Mhd);

            return warenBuchungSuccessful;
        }

        /// <summary>
        /// Builds replenishment rows from the positions of the single order with number
        /// "AU201003252". For each position it picks the first place whose name starts with "A",
        /// whose key is at least startplatz and which holds enough of the article to cover the
        /// position.
        /// </summary>
        public List<ArtikelAufNachschubliste> GetArtikelAufNachschubliste(int startplatz) {

            List<ArtikelAufNachschubliste> nachschublisten = new List<ArtikelAufNachschubliste>();

            foreach(BestellPosition pos in Bestellungen.First(b => b.BestellNr == "AU201003252").Positionen) {

                Artikel artikel = pos.Artikel;

                WarenLagerPlatzForFake warenLagerPlatzVomArtikel = Lagerplaetze.FirstOrDefault(l => l.Name.StartsWith("A") && l.Key >= startplatz && l.Artikel.Any(a => a.Key == artikel.Key && a.MengeAktuell >= pos.Menge));

                // Stock already sitting on transfer places counts against demand. For example, a
                // position of 10 with 4 on transfer places gives a row of 6, and a position fully
                // covered there gives 0 and no row.
                double mengeUmlagerung = Lagerplaetze.Where(l => l.Typ == LagerPlatzTyp.Umlagerungsplatz).SelectMany(l => l.Artikel.Where(a => a.Key == artikel.Key)).Sum(a => a.MengeAktuell);

                if(warenLagerPlatzVomArtikel != null) {

                    List<ArtikelAufWarenLagerPlatzItemForFake> artikelAufLagerPlatz = warenLagerPlatzVomArtikel.Artikel.Where(a => a.Key == artikel.Key).ToList();
                    ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerPlatzExisting = artikelAufLagerPlatz.First();

                    // Only the first group of the article's charge and best-before entries on that
                    // place becomes the row. The place quantity comes from the first entry, not
                    // from a sum over the entries.
                    ArtikelAufNachschubliste Nachschubliste = ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufNachschubliste, ArtikelAufWarenLagerPlatzItemForFake>(artikelAufLagerPlatz).First();

                    Nachschubliste.Menge = pos.Menge - mengeUmlagerung;
                    Nachschubliste.MengeAufLagerplatz = artikelAufLagerPlatzExisting.MengeAktuell;
                    Nachschubliste.WarenlagerPlatzName = warenLagerPlatzVomArtikel.Name;
                    Nachschubliste.WarenLagerPlatzKey = warenLagerPlatzVomArtikel.Key;

                    if(Nachschubliste.Menge > 0) {
                        nachschublisten.Add(Nachschubliste);
                    }
                }
            }

            return nachschublisten;
        }

        /// <summary>
        /// Copies each place of the given type into a result object and adds the place's current
        /// total quantity from MengeAktuell().
        /// </summary>
        public List<WarenLagerPlatzWithMenge> GetLagerplaetzeByTyp(LagerPlatzTyp typ) {

            List<WarenLagerPlatzWithMenge> lagerplaetze = Lagerplaetze.Where(l => l.Typ == typ).Select(l => {
                WarenLagerPlatzWithMenge lagerplatz = new WarenLagerPlatzWithMenge();
                lagerplatz.AssignValuesFrom(l);
                lagerplatz.MengeGesamt = l.MengeAktuell();
                return lagerplatz;
            }).ToList();

            return lagerplaetze;
        }

        /// <summary>
        /// The three place types returned here are the only ones this method treats as ordinary
        /// storage.
        /// </summary>
        public List<WarenLagerPlatzForFake> GetNormalLagerplaetze() {
            return Lagerplaetze.Where(l => (l.Typ == LagerPlatzTyp.Standard
                    || l.Typ == LagerPlatzTyp.Regalplatz
                    || l.Typ == LagerPlatzTyp.Palettenplatz)).ToList();
        }

        #endregion

        #region Private Methods

        #region Lieferantenbestellungen

        /// <summary>
        /// The counter is raised before use, so each order gets the next number and any key it
        /// already carried is overwritten.
        /// </summary>
        public void AddLieferantenBestellung(LieferantenBestellungForFake bestellung) {
            ++latestLieferantenBestellungId;
            bestellung.Key = latestLieferantenBestellungId;

            lieferantenBestellungen.Add(bestellung);
        }
        #endregion

        /// <summary>
        /// The check and the set of isDataInitialized both sit inside the lock, so concurrent
        /// callers seed the data only once. The flag is set only after every step has returned, so
        /// if a step throws, the next call starts seeding again.
        /// </summary>
        private void InitializeData() {

            lock(this) {

                if(isDataInitialized) {
                    return;
                }

                InitializeUsers();

                InitializeZustand();
                InitializeArtikel();              
                InitializeLieferanten();
                InitializeLieferantenBestellungen();
                InitializeImages();
                InitializeLagerBereiche();
                InitializeLagerplaetze();
                InitializeEinlagerungen();
                InitializeBestellungen();

                InitializeKommissionierwagen();
                InitializePicklistenVorlagen();
                InitializePicklisten();

                InitializeInventuren();
                InitializeBestand();
                // These two run after the storage places are seeded, because both read
                // Lagerplaetze.
                InitializeWarenLager();
                InitializeWarenLagerBereiche();

                isDataInitialized = true;

                logger.Log(GenerateLog());
            }

        }

        /// <summary>
        /// Replaces the warehouse list, adds two warehouses with new keys and then adds one entry
        /// per goods-in place. Each goods-in entry reuses the WMS warehouse's key and carries its
        /// own place key, so WarenLagerKey is not unique in this list.
        /// </summary>
        private void InitializeWarenLager() {

            warenLager = new List<UmlagerungsWarenLager>();

            CreateWarenLager("Standardlager", "STD_Lager", false, false);
            UmlagerungsWarenLager wmsWarenLager = CreateWarenLager("WMS Lager", "WMS_Lager", true, false);

            foreach(WarenLagerPlatzWithMenge wareneingangslagerplatz in GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang)) {

                UmlagerungsWarenLager warenLagerWareneingang = new UmlagerungsWarenLager() {
                    WarenLagerKey = wmsWarenLager.WarenLagerKey,
                    Name = wareneingangslagerplatz.Name,
                    Kuerzel = "Wareneingang",
                    IsWmsLager = false,
                    IsWmsLagerWareneingang = true,
                    WarenLagerPlatzKey = wareneingangslagerplatz.Key,
                };

                warenLager.Add(warenLagerWareneingang);

            }
        }

        private UmlagerungsWarenLager CreateWarenLager(string name, string kuerzel, bool isWmsLager, bool isWmsLagerWareneingang) {
            UmlagerungsWarenLager warenLager = new UmlagerungsWarenLager() {
                WarenLagerKey = ++latestWarenLagerId,
                Name = name,
                Kuerzel = kuerzel,
                IsWmsLager = isWmsLager,
                IsWmsLagerWareneingang = isWmsLagerWareneingang,
            };

            // "this." is needed because the local variable has the same name as the list field.
            this.warenLager.Add(warenLager);

            return warenLager;
        }

        /// <summary>
        /// Splits the places into three equal zones by integer division. With 10 places each zone
        /// gets 3, covering indexes 0 to 8, and the last place is in no zone; with fewer than three
        /// places all zones are empty.
        /// </summary>
        private void InitializeWarenLagerBereiche() {
            int bereichCount = Lagerplaetze.Count / 3;

            warenLagerBereiche = new List<WarenLagerBereichForFake>();

            CreateWarenLagerBereich("Zone-1", 0, bereichCount);
            CreateWarenLagerBereich("Zone-2", bereichCount, bereichCount);
            CreateWarenLagerBereich("Zone-3", 2 * bereichCount, bereichCount);
        }

        private void CreateWarenLagerBereich(string kuerzel, int index, int count) {
            WarenLagerBereichForFake warenLagerBereich = new WarenLagerBereichForFake() {
                Key = ++latestWarenLagerBereichId,
                Kuerzel = kuerzel,
                LagerPlaetze = Lagerplaetze.GetRange(index, count),
                Typ = WarenLagerBereichTyp.Nachschubbereich
            };

            this.warenLagerBereiche.Add(warenLagerBereich);
        }

        /// <summary>
        /// Seeds conditions with keys 1, 2 and 3 in that order. SetArtikelzustand looks up the
        /// condition name by these keys when it creates a new article for a condition.
        /// </summary>
        private void InitializeZustand() {
            zutandList = new List<Zustand>();

            int zustandId = 1;

            zutandList.Add(new Zustand() { Key = zustandId, Name = "Neu", Color = "#555555" });
            zustandId++;
            zutandList.Add(new Zustand() { Key = zustandId, Name = "Gebraucht", Color = "#ffffff" });
            zustandId++;
            zutandList.Add(new Zustand() { Key = zustandId, Name = "Defekt", Color = "#111111" });
        }

        #endregion

        #endregion
    }
}
