/*
 * Seeds the provider's in-memory warehouse with fixed test data: users with option flags, storage
 * areas, storage places, goods-receipt postings and starting stock. Areas and places get
 * sequential keys from the shared counters latestLagerBereichId and latestLagerplatzId, and places
 * are attached to areas by looking up the area's Kuerzel. The methods depend on each other's data,
 * so the calling order matters. Areas must exist before places, and places plus ArtikelList must
 * exist before stock, default articles or postings are created. Postings also need
 * lieferantenBestellungen. Most lookups use First on a name, so a missing name throws
 * InvalidOperationException rather than skipping the entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Builds starting stock by place name and article name through PerformPlusbuchung. The
        /// arguments are place, article, quantity, and optionally a serial number and an MHD date.
        /// Every place named here must already exist, including "we", "1" to "25" and names from
        /// the generated A–E grid such as "B.10.21".
        /// </summary>
        private void InitializeBestand()
        {
            this.PerformPlusbuchung("18", "Pulsuhr", 1);
            
            // The same article on the same place with different MHD dates gives place "19" several
            // dated entries for one article.
            this.PerformPlusbuchung("19", "Energy Cake Riegel 24x125g Kokos", 1, null, new DateTime(2050, 1, 1));
            this.PerformPlusbuchung("19", "Energy Cake Riegel 24x125g Mandel", 1, null, new DateTime(2050, 1, 1));
            this.PerformPlusbuchung("19", "Energy Cake Riegel 24x125g Mandel", 1, null, new DateTime(2050, 1, 2));
            // zwei Artikel mit Seriennummer
            this.PerformPlusbuchung("19", "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4711");
            this.PerformPlusbuchung("19", "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4712");
            // gleicher Artikel mit MHD und Seriennummern
            this.PerformPlusbuchung("19", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5048", new DateTime(2060, 1, 1));
            // Serial "5048" is booked twice with two different dates, and so is "5053", so each
            // serial number appears with more than one MHD.
            this.PerformPlusbuchung("19", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5048", new DateTime(2060, 1, 2));
            this.PerformPlusbuchung("19", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5053", new DateTime(2060, 1, 1));
            this.PerformPlusbuchung("19", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5053", new DateTime(2060, 1, 2));
            
            this.PerformPlusbuchung("8", "Pulsuhr", 1);

            // Quantity 2 goes to the goods-receipt place "we" rather than to a normal storage
            // place.
            this.PerformPlusbuchung("we", "BMX-Rad", 2);

            // Six bookings with consecutive dates, 2050-01-01 to 2050-01-06, give place "23" six
            // date variants of one article.
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 1));
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 2));
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 3));
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 4));
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 5));
            this.PerformPlusbuchung("23", "Energy Cake Riegel 24x125g Schnitzel", 1, null, new DateTime(2050, 1, 6));

            this.PerformPlusbuchung("1", "Joola Falcon Medium Tischtennisschläger Griff Anatomisch", 4);
            // FirstOrDefault is used here, so if place "1" is missing the block is skipped instead
            // of throwing.
            var lagerplatz = this.Lagerplaetze.FirstOrDefault(l => l.Name == "1");
            if (lagerplatz != null)
            {
                // This lookup can yield null if no article has that name, and the result is passed
                // on as it is.
                var artikel = this.ArtikelList.FirstOrDefault(a => a.Name == "Fitnesstracker");
                // The entry is created or reused directly on the place, with string.Empty as the
                // serial and DateTime.MinValue as the date. Its quantity and RetourePos are then
                // set by hand instead of through PerformPlusbuchung.
                var artikelAufLagerplatz = lagerplatz.GetOrCreateArtikel(artikel, string.Empty, DateTime.MinValue);
                artikelAufLagerplatz.MengeAktuell = 1;
                artikelAufLagerplatz.RetourePos = 1;
            }

            // gleicher Artikel mit gleicher Seriennummer auf unterschiedlichen Plätzen, fifo muss auch mit Verschiebung gehen
            this.PerformPlusbuchung("22", "Crosstrainer", 2);
            this.PerformPlusbuchung("22", "Laufband", 2);
            // Both dates are relative to the day the data is built, so mhdB (tomorrow) always
            // sorts before mhdA (one year ahead).
            var mhdA = System.DateTime.Today.AddYears(1);
            var mhdB = System.DateTime.Today.AddDays(1);

            // Place "21" receives the same mix as place "19", but with run-relative dates, so
            // place "19" and place "21" hold the same articles and serials.
            this.PerformPlusbuchung("21", "Energy Cake Riegel 24x125g Mandel", 1, null, mhdA);
            this.PerformPlusbuchung("21", "Energy Cake Riegel 24x125g Mandel", 1, null, mhdB);
            // zwei Artikel mit Seriennummer
            this.PerformPlusbuchung("21", "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4711");
            this.PerformPlusbuchung("21", "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4712");
            // gleicher Artikel mit MHD und Seriennummern
            this.PerformPlusbuchung("21", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5048", mhdA);
            this.PerformPlusbuchung("21", "Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5053", mhdB);

            this.PerformPlusbuchung("24", "Box-Trainingsset", 1);

            // Produces "A.01.21" through "A.11.21"; the D2 format pads the index. These names
            // match the A-row places created in InitializeLagerplaetze with k = 21.
            for (int i = 1; i <= 11; i++)
            {
                this.PerformPlusbuchung(string.Format("A.{0:D2}.21", i), "Trinkflasche XL", 1);
            }

            // Adds a third date, 2050-01-03, for this article on place "19", next to the 01-01 and
            // 01-02 entries booked earlier. This time the quantity is 7.
            this.PerformPlusbuchung("19", "Energy Cake Riegel 24x125g Mandel", 7, null, new DateTime(2050, 1, 3));

            // Place "B.10.21" holds many different articles, one of each.
            const string warenLagerPlatz = "B.10.21";
            this.PerformPlusbuchung(warenLagerPlatz, "Kinder-Jogginghose, 128", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Erdbeer-Smoothie, 0,2 Liter", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Kiwi-Smoothie, 0,2 Liter", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Proteinriegel, Müsli, 4er Pack", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Proteinriegel, Nougat, 4er Pack", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Müsliriegel, 8x80g", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Fitnesstracker", 1);
            this.PerformPlusbuchung(warenLagerPlatz, "Langhantelstange, 180 cm", 1);
            // Two milk entries, one dated a year ahead and one dated today, so the same article on
            // one place carries two MHD dates.
            this.PerformPlusbuchung(warenLagerPlatz, "Milch 1l", 1, null, DateTime.Today.AddYears(1));
            this.PerformPlusbuchung(warenLagerPlatz, "Milch 1l", 1, null, DateTime.Today);
            this.PerformPlusbuchung(warenLagerPlatz, "Milchkännchen", 1);
        }

        /// <summary>
        /// Replaces the users list with twelve fixed logins. Options are assigned only after all
        /// users are added, in a second pass, because GetOptionenForUser reads only the login name.
        /// </summary>
        private void InitializeUsers()
        {
            users = new List<BenutzerForFake>();

            users.Add(new BenutzerForFake()
            {
                LoginName = "admin",
                Name = "Admin"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "ohneRechte",
                Name = "OhneRechte"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "ohneMhdLizenz",
                Name = "OhneMhdLizenz"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "kommentarPflicht",
                Name = "KommentarPflicht"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "bestaetigen",
                Name = "Bestaetigen"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "versandBoxenMitRoKo",
                Name = "VersandBoxenMitRoKo"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "basisRechte",
                Name = "BasisRechte"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "nurDirektUmlagern",
                Name = "NurDirektUmlagern"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "nurStreckenlager",
                Name = "NurStreckenlager"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "weEkEingabe",
                Name = "WeEkEingabe"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "keineWorkflows",
                Name = "KeineWorkflows"
            });

            users.Add(new BenutzerForFake()
            {
                LoginName = "pickenOhneScan",
                Name = "PickenOhneScan"
            });

            foreach (BenutzerForFake user in users)
            {
                user.Options = this.GetOptionenForUser(user);
            }
        }

        /// <summary>
        /// Derives a fresh option set purely from the login name, using case-sensitive Equals. A
        /// null LoginName would throw. Every login except "ohneRechte" first gets the five base
        /// process flags. Specific logins then add extra flags, and no branch clears a flag.
        /// "ohneMhdLizenz", "basisRechte", "nurDirektUmlagern", "nurStreckenlager" and
        /// "keineWorkflows" match no extra branch, so they end up with exactly the base set.
        /// </summary>
        private ClientWarenLagerOptions GetOptionenForUser(BenutzerForFake user)
        {
            ClientWarenLagerOptions options = new ClientWarenLagerOptions();

            string loginName = user.LoginName;

            if (!loginName.Equals("ohneRechte"))
            {
                options.IstProzessMhdAktiv = true;
                options.IstVersandprozessEazyShippingAktiv = true;
                options.IstVersandprozessRoKoAktiv = true;
                options.IstVersandboxenProzessAktiv = true;
                options.IstUeberlieferungAllowed = true;
            }

            // "admin" has the base flags plus multi-article scanning and direct box swapping while
            // picking.
            if (loginName.Equals("admin"))
            {
                options.IstScanInMehrereArtikel = true;
                options.IstPickenMobileBoxenDirektTauschen = true;
            }

            if (loginName.Equals("kommentarPflicht"))
            {
                options.IstKommentarPflichtMinusbuchung = true;
                options.IstKommentarPflichtPlusbuchung = true;
                options.IstKommentarPflichtUmlagerung = true;
                options.IstKommentarPflichtInventur = true;
                options.IstKommentarPflichtArtikelZustandAendern = true;
            }

            // IstUeberlieferungAllowed is already true from the base block; setting it again here
            // changes nothing.
            if (loginName.Equals("bestaetigen"))
            {
                options.IstScanInMehrereArtikel = true;
                options.IstPickenMobileBoxenFuellenBestaetigen = true;
                options.IstPickenMobileMengeBestaetigen = true;
                options.IstUeberlieferungAllowed = true;
                options.IstUeberlieferungNachfragen = true;
            }

            // "pickenOhneScan" combines picking without scanning, quantity confirmation and place
            // selection by touch.
            if (loginName.Equals("pickenOhneScan"))
            {
                options.IstScanInMehrereArtikel = true;
                options.IstPickenMobileBoxenDirektTauschen = true;
                options.IstPickenMobileOhneScan = true;
                options.IstPickenMobileMengeBestaetigen = true;
                options.IstSelectPlatzByTouch = true;
            }

            if (loginName.Equals("versandBoxenMitRoKo"))
            {
                options.IstVersandboxenProzessmitRoKoAktiv = true;
            }

            if (loginName.Equals("weEkEingabe"))
            {
                options.IstWeEkEingabe = true;
            }

            return options;
        }

        /// <summary>
        /// Replaces the einlagerungen list with four postings, each built and then passed at once
        /// to PerformEinlagerung. The first two share order "BE2017111023", so one order is posted
        /// twice, with different articles on different places.
        /// </summary>
        private void InitializeEinlagerungen()
        {
            einlagerungen = new List<EinlagerungForFake>();

            EinlagerungForFake zeileA = this.CreateEinlagerung("BE2017111023", "8", "Crosstrainer", 2, 254.0);
            this.PerformEinlagerung(zeileA);

            EinlagerungForFake zeileB = this.CreateEinlagerung("BE2017111023", "1", "Laufband", 5, 186.42);
            this.PerformEinlagerung(zeileB);

            EinlagerungForFake zeileC = this.CreateEinlagerung("BE2017111024", "10", "Crosstrainer", 1, 254.0);
            this.PerformEinlagerung(zeileC);

            EinlagerungForFake zeileD = this.CreateEinlagerung("5662", "1", "Joola Falcon Medium Tischtennisschläger Griff Anatomisch", 1, 10.00);
            this.PerformEinlagerung(zeileD);
        }

        /// <summary>
        /// Builds one entry per unit for n from 1 to menge. A tracked article gets "12345-1",
        /// "12345-2" and so on. An untracked article gets the same fixed marker string for every
        /// unit. Nummer and OldNummer start equal. A menge of 0 or less returns an empty
        /// collection.
        /// </summary>
        private ObservableCollection<EnteredSeriennummer> CreateSeriennummern(int artikelId, bool isSeriennummerverfolgung, int menge)
        {
            var seriennummern = new ObservableCollection<EnteredSeriennummer>();
            for (int n = 1; n <= menge; n++)
            {
                string seriennummer = isSeriennummerverfolgung ? string.Format("12345-{0}", n) : "#$KEINE$#";
                seriennummern.Add(new EnteredSeriennummer() { ArtikelKey = artikelId, Nummer = seriennummer, OldNummer = seriennummer });
            }
            return seriennummern;
        }

        /// <summary>
        /// Assembles a single-article posting by resolving the order number, place name and article
        /// name with First. Any of these throws if the name is unknown, so orders, places and
        /// articles must be initialized first.
        /// </summary>
        private EinlagerungForFake CreateEinlagerung(string bestellNr, string lagerPlatzName, string artikelName, double menge, double ekNetto)
        {
            EinlagerungForFake zeileA = new EinlagerungForFake();
            zeileA.LieferantenBestellungKey = lieferantenBestellungen.First(b => b.BestellNr == bestellNr).Key;
            zeileA.WarenLagerPlatzKey = lagerplaetze.First(l => l.Name == lagerPlatzName).Key;

            // The delivery date is the current time when the data is built, not a fixed value.
            zeileA.Lieferdatum = DateTime.Now;

            WarenBuchungArtikelInfoEinlagerung zeileAInfoA = new WarenBuchungArtikelInfoEinlagerung();
            var artikel = this.ArtikelList.First(a => a.Name == artikelName);
            zeileAInfoA.Key = artikel.Key;
            zeileAInfoA.Menge = menge;
            bool isSeriennummer = artikel.IsSeriennummerverfolgung;
            bool isLagerartikel = artikel.IsLagerArtikel;
            // Serial entries are created only for stock articles. The cast truncates the quantity,
            // so a stock article with menge 2 gets two entries, while a non-stock article gets
            // none whatever its quantity.
            zeileAInfoA.Seriennummern = CreateSeriennummern(artikel.Key, isSeriennummer, isLagerartikel ? (int)menge : 0);
            zeileAInfoA.EkNetto = ekNetto;

            zeileA.Artikel = new List<WarenBuchungArtikelInfoEinlagerung>
            {
                zeileAInfoA
            };

            return zeileA;
        }

        /// <summary>
        /// Resets the area list and adds one replenishment area and four picking zones. The zone
        /// Kuerzel values are the exact strings AddLagerplatz later looks up.
        /// </summary>
        private void InitializeLagerBereiche()
        {
            lagerBereiche = new List<WarenLagerBereichForFake>();

            AddLagerBereich(new WarenLagerBereichForFake
            {
                Kuerzel = "Nachschub",
                Typ = WarenLagerBereichTyp.Nachschubbereich
            });

            AddLagerBereich(new WarenLagerBereichForFake
            {
                Kuerzel = "Zone 0",
                Typ = WarenLagerBereichTyp.Kommissionierbereich
            });

            AddLagerBereich(new WarenLagerBereichForFake
            {
                Kuerzel = "Zone 10",
                Typ = WarenLagerBereichTyp.Kommissionierbereich
            });

            AddLagerBereich(new WarenLagerBereichForFake
            {
                Kuerzel = "Zone 20",
                Typ = WarenLagerBereichTyp.Kommissionierbereich
            });

            AddLagerBereich(new WarenLagerBereichForFake
            {
                Kuerzel = "Zone A-E",
                Typ = WarenLagerBereichTyp.Kommissionierbereich
            });
        }

        /// <summary>
        /// Advances the shared counter before assigning it, so each area's key is one higher than
        /// the previous one. Keys continue from the counter's current value and are not reset here.
        /// </summary>
        private void AddLagerBereich(WarenLagerBereichForFake bereich)
        {
            latestLagerBereichId++;
            bereich.Key = latestLagerBereichId;
            lagerBereiche.Add(bereich);
        }

        /// <summary>
        /// Builds every storage place. First come two goods-receipt places and two relocation
        /// places, then "1" to "25" with no area. After that it creates 5×19×6 = 570 A–E places,
        /// each in both "Zone A-E" and "Nachschub", then 19 "Zone 0" places. Last come 6×19×6 = 684
        /// places each for zone 10 and zone 20, for 1986 places in all.
        /// </summary>
        private void InitializeLagerplaetze()
        {
            lagerplaetze = new List<WarenLagerPlatzForFake>();

            WarenLagerPlatzForFake lagerplatzWE = new WarenLagerPlatzForFake
            {
                Name = "we",
                Typ = LagerPlatzTyp.Wareneingang
            };
            AddLagerplatz(lagerplatzWE);

            WarenLagerPlatzForFake lagerplatzWE2 = new WarenLagerPlatzForFake
            {
                Name = "we2",
                Typ = LagerPlatzTyp.Wareneingang
            };
            AddLagerplatz(lagerplatzWE2);

            WarenLagerPlatzForFake lagerplatzUL = new WarenLagerPlatzForFake
            {
                Name = "Umlagerungsplatz",
                Typ = LagerPlatzTyp.Umlagerungsplatz
            };
            AddLagerplatz(lagerplatzUL);

            WarenLagerPlatzForFake lagerplatzUL2 = new WarenLagerPlatzForFake
            {
                Name = "Karls Umlagerungsplatz",
                Typ = LagerPlatzTyp.Umlagerungsplatz
            };
            AddLagerplatz(lagerplatzUL2);

            for (int i = 1; i <= 25; i++)
            {
                WarenLagerPlatzForFake lagerPlatz = new WarenLagerPlatzForFake();
                lagerPlatz.Name = string.Format("{0}", i);
                AddLagerplatz(lagerPlatz);
            }

            // i runs over character codes 65 to 69, and Convert.ToChar turns them into 'A' to 'E'.
            // For example, i = 66, n = 10, k = 21 gives "B.10.21".
            for (int i = 65; i <= 69; i++) // A-E
                for (int n = 1; n <= 19; n++)
                    foreach (int k in new int[] { 21, 22, 23, 31, 32, 33 })
                    {
                        WarenLagerPlatzForFake lagerPlatz = new WarenLagerPlatzForFake();
                        lagerPlatz.Name = string.Format("{0}.{1:D2}.{2:D2}", Convert.ToChar(i), n, k);
                        AddLagerplatz(lagerPlatz, "Zone A-E", "Nachschub");
                    }
            for (int n = 1; n <= 19; n++)
            {
                WarenLagerPlatzForFake lagerPlatz = new WarenLagerPlatzForFake();
                lagerPlatz.Name = string.Format("0.{0:D2}", n);
                AddLagerplatz(lagerPlatz, "Zone 0");
            }
            // Names like "10.01.01" contain dots, so they never collide with the plain numbered
            // places "10" to "25".
            for (int i = 10; i <= 15; i++) // zone 10
                for (int n = 1; n <= 19; n++)
                    for (int k = 1; k <= 6; k++)
                    {
                        WarenLagerPlatzForFake lagerPlatz = new WarenLagerPlatzForFake();
                        lagerPlatz.Name = string.Format("{0}.{1:D2}.{2:D2}", i, n, k);
                        AddLagerplatz(lagerPlatz, "Zone 10");
                    }

            for (int i = 20; i <= 25; i++) // zone 20
                for (int n = 1; n <= 19; n++)
                    for (int k = 1; k <= 6; k++)
                    {
                        WarenLagerPlatzForFake lagerPlatz = new WarenLagerPlatzForFake();
                        lagerPlatz.Name = string.Format("{0}.{1:D2}.{2:D2}", i, n, k);
                        AddLagerplatz(lagerPlatz, "Zone 20");
                    }

            // This runs last and needs ArtikelList to be populated, because SetVorgabePlatz
            // resolves the article by name.
            this.SetVorgabePlatz("8", "Crosstrainer");
        }

        /// <summary>
        /// Assigns the next key, registers the place, and then adds it to each named area's
        /// LagerPlaetze. With no names, the place belongs to no area. An unknown Kuerzel throws
        /// after the place is already in lagerplaetze.
        /// </summary>
        private void AddLagerplatz(WarenLagerPlatzForFake lagerPlatz, params string[] bereichsKuerzel)
        {
            this.latestLagerplatzId++;
            lagerPlatz.Key = latestLagerplatzId;
            lagerplaetze.Add(lagerPlatz);
            foreach (var kuerzel in bereichsKuerzel)
            {
                var bereich = lagerBereiche.First(b => b.Kuerzel == kuerzel);
                bereich.LagerPlaetze.Add(lagerPlatz);
            }
        }

        /// <summary>
        /// Adds the article to the place's VorgabeArtikel. Both the place and the article are found
        /// by name, and First throws if either is missing.
        /// </summary>
        private void SetVorgabePlatz(string lagerPlatzName, string artikelName)
        {
            WarenLagerPlatzForFake lager = lagerplaetze.First(l => l.Name == lagerPlatzName);
            var artikel = ArtikelList.First(a => a.Name == artikelName);
            lager.VorgabeArtikel.Add(artikel);
        }
    }
}
