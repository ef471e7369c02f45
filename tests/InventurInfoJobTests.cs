/*
 * xUnit tests that drive the app's Inventur, Artikelzustand and Info jobs as a user would. Each
 * test starts a job as a named demo user, then taps, types and scans through host and reads the
 * rendered text of host.Screen(). Every test ends by asserting that host.Crashes is empty, so a
 * swallowed exception still fails it. The second class gets one MobileServerFixture per test class
 * through IClassFixture and passes its Url to StartJob, so the app talks to that server instead of
 * demo data.
 */
using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Inventur, Artikelzustand and Informationen as a person runs them in demo mode through the host.
    /// </summary>
    public class InventurInfoJobTests : AppTests
    {

        [Fact]
        public void InventurCountsTheLastPlaceAndMarksTheStocktakeCounted()
        {
            StartJob("admin", "Inventur", "[SelectInventurPage]");
            // Before counting, exactly one place of stocktake 3 is uncounted. The test's last
            // check expects this to drop to 0.
            Assert.Contains("Inventur 3 | 6/13/2018 / 1 Plätze ungezählt", host.Screen());

            Assert.True(host.Tap("Inventur 3"));
            See("[SelectLagerPlatzPage]");
            // a row tapped before Back is no selection on the reopened place: the scan is counted
            Assert.True(host.Type("Lagerplatz", "12.01.02"));
            See("- 2 x Kinder-Jogginghose");
            Assert.True(host.Tap("Kinder-Jogginghose"));
            See("AR20160420-003 (selected)");
            host.Back();
            Assert.True(host.Type("Lagerplatz", "12.01.02"));
            See("Artikel auf 12.01.02 zählen.");
            host.Scan("123456705119");
            See("[Fertig (3 von 2)]");
            // Tapping Fertig saves the count for 12.01.02, and the toast confirms three articles
            // counted there.
            Assert.True(host.Tap("Fertig (3 von 2)"));
            See("toast: 12.01.02: 3 Artikel gezählt.");
            Assert.True(host.Type("Lagerplatz", "12.01.01"));
            See("Artikel auf 12.01.01 zählen.");
            host.Scan("123456705119");
            host.Scan("123456705119");
            // An unknown code still gets its own row. Two scans of 123456705119 plus one of
            // 4711XYZ make three pieces in two rows.
            host.Scan("4711XYZ");
            See("- 1 x 4711XYZ");
            Assert.Contains("- 2 x 123456705119", host.Screen());
            Assert.True(host.Tap("4711XYZ"));
            // Deleting the selected 4711XYZ row leaves the two pieces of the other code, so the
            // button falls from three counted to two.
            Assert.True(host.Tap("Löschen"));
            See("[Fertig (2 von 0)]");
            Assert.DoesNotContain("4711XYZ", host.Screen());

            Assert.True(host.Tap("Fertig (2 von 0)"));
            // Saving the last uncounted place raises the Inventur gezählt alert along with the
            // usual count toast.
            See("-- alert: Inventur gezählt");
            Assert.Contains("toast: 12.01.01: 2 Artikel gezählt.", host.Screen());
            // Answering Ja marks the stocktake counted and returns to the list, where the
            // uncounted places go from 1 to 0.
            Assert.True(host.Tap("Ja"));
            See("Inventur 3 | 6/13/2018 / 0 Plätze ungezählt");
            Assert.Contains("[SelectInventurPage]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InventurDeclinedAlertLeavesTheCountedButtonToMarkIt()
        {
            StartJob("admin", "Inventur", "[SelectInventurPage]");
            Assert.True(host.Tap("Inventur 3"));
            See("[SelectLagerPlatzPage]");
            // The counted button starts disabled while the stocktake still has uncounted places.
            Assert.Contains("[Inventur gezählt] (disabled)", host.Screen());
            Assert.True(host.Type("Lagerplatz", "12.01.01"));
            See("[Platz ist leer]");

            // the dashboard from the menu over Einstellungen asks on the unsaved count's page, and Back leaves that page
            host.Scan("123456705119");
            See("[Fertig (1 von 0)]");
            OpenFromMenu("Einstellungen");
            See("[SettingsPage]");
            OpenFromMenu("Dashboard");
            See("-- alert: Nicht gespeichert");
            Assert.Contains("[CountArtikelPage]", host.Screen());
            // Two Backs leave the count page with its scan still unsaved, and Verwerfen drops it,
            // so 12.01.01 is offered as empty again.
            host.Back();
            host.Back();
            Assert.True(host.Tap("Verwerfen"));
            See("[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "12.01.01"));
            See("[Platz ist leer]");

            Assert.True(host.Tap("Platz ist leer"));
            See("-- alert: Inventur gezählt");
            // Declining the alert stays on the place page with no places left, which is what
            // enables the Inventur gezählt button.
            Assert.True(host.Tap("Nein"));
            See("Ungezählte Plätze (0)");
            Assert.True(host.Tap("Inventur gezählt"));
            See("Inventur 3 | 6/13/2018 / 0 Plätze ungezählt");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InventurRefusesAPlaceOutOfOrderWithoutTheRight()
        {
            // The basisRechte user lacks the right to count out of order, so the next place in
            // sequence must come first.
            StartJob("basisRechte", "Inventur", "[SelectInventurPage]");
            Assert.True(host.Tap("Inventur 1"));
            See("[SelectLagerPlatzPage]");

            // 10.01.03 is refused with a toast and the page stays put. 10.01.01, the first place,
            // is accepted.
            Assert.True(host.Type("Lagerplatz", "10.01.03"));
            See("toast: Inventur muss nach der Reihenfolge bearbeitet werden");
            Assert.Contains("[SelectLagerPlatzPage]", host.Screen());
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See("Artikel auf 10.01.01 zählen.");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandBooksOneArticleAsDefect()
        {
            StartJob("admin", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See("- 100 x Lacoste L.12.12. White Eau de Toilette 50 ml");

            // Scanning the article's EAN on a chosen place opens the condition choice for that
            // article.
            host.Scan("737052895956");
            See("[SelectZustandPage]");
            // Booking Defekt moves one piece: the 100 new pieces become 99 Neu plus a separate row
            // of 1 Defekt.
            Assert.True(host.Tap("Defekt"));
            See("AN10220 - Defekt auf 10.01.01 gebucht");
            Assert.Contains("- 99 x Lacoste L.12.12. White Eau de Toilette 50 ml | 737052895956 AN10220 | Neu", host.Screen());
            Assert.Contains("- 1 x Lacoste L.12.12. White Eau de Toilette 50 ml | 737052895956 AN10220 - Defekt | Defekt", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandOffersTheStoredSerialsForAnUnknownOne()
        {
            StartJob("admin", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "1"));
            See("- 5 x Laufband");
            // Laufband is serial-tracked, so its scan asks for a serial number before any
            // condition can be chosen.
            host.Scan("123456700105");
            See("EnterSeriennummernPage");

            // An unknown serial is not rejected outright. The action sheet offers the serials
            // stored on the place, and picking 12345-2 continues the booking.
            host.Scan("99999");
            See("-- action sheet: Seriennummer 99999 existiert nicht.");
            Assert.True(host.Tap("12345-2"));
            See("[SelectZustandPage]");
            Assert.True(host.Tap("Gebraucht"));
            See("AR201604113-SN-VK - Gebraucht auf 1 gebucht");
            // Booking one piece as Gebraucht lowers the five Laufband on place 1 to four.
            Assert.Contains("- 4 x Laufband", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandAsksForTheMandatoryComment()
        {
            // The kommentarPflicht user must give a comment before a condition can be booked.
            StartJob("kommentarPflicht", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See("- 100 x Lacoste");

            host.Scan("737052895956");
            // Without a comment the scan stops with a toast on the article page. Typing the
            // comment alone then opens the condition page, with no second scan.
            See("toast: Bitte einen Kommentar eingeben.");
            Assert.Contains("[SelectArtikelPage]", host.Screen());
            Assert.True(host.Type("Kommentar", "beschädigt"));
            See("[SelectZustandPage]");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoFindsAnArticleByPartOfItsNameAndShowsOneOfItsPlaces()
        {
            StartJob("admin", "Info", "[SearchPage]");
            // Enthält switches the search to match part of a name, so Lacoste finds several
            // articles.
            Assert.True(host.Tap("Enthält"));
            Assert.True(host.Type("SearchKeyWordEntry", "Lacoste"));
            See("- Lacoste pour Femme SET");
            Assert.True(host.Tap("Lacoste L.12.12."));
            See("- Artikelname | Lacoste L.12.12. White Eau de Toilette 50 ml");
            Assert.Contains("[ArtikelPage]", host.Screen());

            // The places list shows each place as quantity on place. Tapping one opens that place
            // with the article's row.
            Assert.True(host.Tap("Lagerplätze"));
            See("- 100 auf 10.01.01");
            Assert.True(host.Tap("100 auf 10.01.01"));
            See("[LagerPlatzPage]");
            Assert.Contains("- 100 x Lacoste L.12.12. White Eau de Toilette 50 ml", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoArticleImageTapOpensTheImagePage()
        {
            StartJob("admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See("[ArtikelPage]");

            // Tapping the article image opens the image page titled Bild.
            Assert.True(host.Tap("image"));
            See("== Bild [ImagePage]");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoChangesOnlyTheChangeableArticleDetails()
        {
            StartJob("admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See("- EAN | 737052895956");

            // Artikelnummer is refused with a toast. EAN opens the change popup, whose entry is
            // found by its current value.
            Assert.True(host.Tap("Artikelnummer"));
            See("toast: Dieses Artikeldetail kann nicht geändert werden.");
            Assert.True(host.Tap("EAN"));
            See("-- popup ChangeArtikelDetail");
            // Saving the new EAN updates the detail row, shows the toast and closes the popup.
            Assert.True(host.Type("737052895956", "4000000000001"));
            See("- EAN | 4000000000001");
            Assert.Contains("toast: Artikeldetail geändert.", host.Screen());
            Assert.DoesNotContain("-- popup", host.Screen());

            // back on an article's page from another article's, the change goes to the article shown
            host.Back();
            // The EAN is changed again after returning from Laufband's page, and the new value
            // must land on Crosstrainer, the article shown.
            OpenCrosstrainerBackFromLaufband();
            Assert.True(host.Tap("Info"));
            Assert.True(host.Tap("EAN"));
            Assert.True(host.Type("123456706127", "4000000000777"));
            See("- EAN | 4000000000777");
            Assert.Contains("- Artikelname | Crosstrainer", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoSetsAndRemovesTheDefaultPlace()
        {
            StartJob("admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See("[ArtikelPage]");
            Assert.True(host.Tap("Vorgabeplatz"));

            // an emptied place sends no change: the chosen zone stays the default
            Assert.True(host.Tap("Zone-1"));
            See("toast: Vorgabeplatz geändert.");
            Assert.True(host.Type("Vorgabeplatz", ""));
            Assert.DoesNotContain("toast: Vorgabeplatz geändert.", host.Screen());
            Assert.Contains("picker \"Lagerplatzbereich\": Zone-1", host.Screen());
            // Setting place 8 enables Entfernen. Removing the place disables it again, and setting
            // 8 a second time re-enables it.
            Assert.True(host.Type("Vorgabeplatz", "8"));
            See("toast: Vorgabeplatz geändert.");
            Assert.DoesNotContain("[Entfernen] (disabled)", host.Screen());
            Assert.True(host.Tap("Entfernen"));
            See("[Entfernen] (disabled)");
            Assert.True(host.Type("Vorgabeplatz", "8"));
            See("toast: Vorgabeplatz geändert.");

            // back on an article's page from another article's, the default place goes to the article shown;
            // the removal and the change leave the other articles on place 8
            host.Back();
            // Back on the search page, Suchen is expected to be enabled.
            Assert.DoesNotContain("[Suchen] (disabled)", host.Screen());
            OpenCrosstrainerBackFromLaufband();
            Assert.True(host.Tap("Vorgabeplatz"));
            // Crosstrainer already shows place 8 before the change, so the default is per article
            // and set on each article on its own.
            See("entry \"Vorgabeplatz\": 8");
            Assert.True(host.Type("Vorgabeplatz", "D.02.21"));
            See("toast: Vorgabeplatz geändert.");
            host.Back();
            host.Scan("123456706127");
            See("- Artikelname | Crosstrainer");
            Assert.True(host.Tap("Vorgabeplatz"));
            // After Crosstrainer moves to D.02.21, Lacoste still shows 8. Each article keeps its
            // own default place.
            See("entry \"Vorgabeplatz\": D.02.21");
            host.Back();
            host.Scan("737052895956");
            Assert.True(host.Tap("Vorgabeplatz"));
            See("entry \"Vorgabeplatz\": 8");
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// From the search page: Crosstrainer's page again, after Laufband's page opened from it via place 22.
        /// </summary>
        private void OpenCrosstrainerBackFromLaufband()
        {
            host.Scan("123456706127");
            See("- Artikelname | Crosstrainer");
            Assert.True(host.Tap("Lagerplätze"));
            See("- 2 auf 22");
            Assert.True(host.Tap("2 auf 22"));
            See("- 2 x Laufband");
            Assert.True(host.Tap("2 x Laufband"));
            See("- Artikelname | Laufband");
            // Two Backs return from Laufband through place 22 to Crosstrainer's page. Its places
            // list must show place 8 active, which is what the callers rely on.
            host.Back();
            host.Back();
            See("- 2 auf 8 | Standard - Aktiv");
        }
    }

    /// <summary>
    /// Inventur against the mobile server stand-in, where the stocktake's remaining places live on the server.
    /// </summary>
    public class InventurServerJobTests : AppTests, IClassFixture<MobileServerFixture>
    {
        /// <summary>
        /// xUnit creates this fixture once and shares it across all tests of this class.
        /// </summary>
        private readonly MobileServerFixture server;

        public InventurServerJobTests(MobileServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void InventurCountsDownTheRemainingPlacesOnTheServer()
        {
            // Passing server.Url makes the job use the server, which holds stocktake 2's remaining
            // places.
            StartJob("admin", "Inventur", "[SelectInventurPage]", server.Url);
            Assert.True(host.Tap("Inventur 2"));
            See("Ungezählte Plätze (10)");

            // Each Platz leer counts one place, so the server's remaining count goes from 10 to 9
            // to 8.
            Assert.True(host.Tap("Platz leer"));
            See("Ungezählte Plätze (9)");
            Assert.True(host.Tap("Platz leer"));
            See("Ungezählte Plätze (8)");
            // The list after Back shows 8, read back from the server rather than kept on the page.
            host.Back();
            See("Inventur 2 – Eingangsbereich | 4/21/2018 / 8 Plätze ungezählt");
            Assert.Empty(host.Crashes);
        }
    }
}
