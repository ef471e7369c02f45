using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Inventur, Artikelzustand and Informationen as a person runs them in demo mode through the host.
    /// </summary>
    public class InventurInfoJobTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "inventur-info-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Host host = new Host();

        public InventurInfoJobTests()
        {
            host.Start(dataFolder);
        }

        public void Dispose()
        {
            host.Stop();
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public void InventurCountsTheLastPlaceAndMarksTheStocktakeCounted()
        {
            StartJob(host, "admin", "Inventur", "[SelectInventurPage]");
            Assert.Contains("Inventur 3 | 6/13/2018 / 1 Plätze ungezählt", host.Screen());

            Assert.True(host.Tap("Inventur 3"));
            See(host, "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "12.01.01"));
            See(host, "Artikel auf 12.01.01 zählen.");
            host.Scan("123456705119");
            host.Scan("123456705119");
            See(host, "- 2 x 123456705119");

            Assert.True(host.Tap("Fertig (2 von 0)"));
            See(host, "-- alert: Inventur gezählt");
            Assert.Contains("toast: 12.01.01: 2 Artikel gezählt.", host.Screen());
            Assert.True(host.Tap("Ja"));
            See(host, "Inventur 3 | 6/13/2018 / 0 Plätze ungezählt");
            Assert.Contains("[SelectInventurPage]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InventurDeclinedAlertLeavesTheCountedButtonToMarkIt()
        {
            StartJob(host, "admin", "Inventur", "[SelectInventurPage]");
            Assert.True(host.Tap("Inventur 3"));
            See(host, "[SelectLagerPlatzPage]");
            Assert.Contains("[Inventur gezählt] (disabled)", host.Screen());
            Assert.True(host.Type("Lagerplatz", "12.01.01"));
            See(host, "[Platz ist leer]");

            Assert.True(host.Tap("Platz ist leer"));
            See(host, "-- alert: Inventur gezählt");
            Assert.True(host.Tap("Nein"));
            See(host, "Ungezählte Plätze (0)");
            Assert.True(host.Tap("Inventur gezählt"));
            See(host, "Inventur 3 | 6/13/2018 / 0 Plätze ungezählt");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InventurRefusesAPlaceOutOfOrderWithoutTheRight()
        {
            StartJob(host, "basisRechte", "Inventur", "[SelectInventurPage]");
            Assert.True(host.Tap("Inventur 1"));
            See(host, "[SelectLagerPlatzPage]");

            Assert.True(host.Type("Lagerplatz", "10.01.03"));
            See(host, "toast: Inventur muss nach der Reihenfolge bearbeitet werden");
            Assert.Contains("[SelectLagerPlatzPage]", host.Screen());
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See(host, "Artikel auf 10.01.01 zählen.");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandBooksOneArticleAsDefect()
        {
            StartJob(host, "admin", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See(host, "- 100 x Lacoste L.12.12. White Eau de Toilette 50 ml");

            host.Scan("737052895956");
            See(host, "[SelectZustandPage]");
            Assert.True(host.Tap("Defekt"));
            See(host, "AN10220 - Defekt auf 10.01.01 gebucht");
            Assert.Contains("- 99 x Lacoste L.12.12. White Eau de Toilette 50 ml | 737052895956 AN10220 | Neu", host.Screen());
            Assert.Contains("- 1 x Lacoste L.12.12. White Eau de Toilette 50 ml | 737052895956 AN10220 - Defekt | Defekt", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandOffersTheStoredSerialsForAnUnknownOne()
        {
            StartJob(host, "admin", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "1"));
            See(host, "- 5 x Laufband");
            host.Scan("123456700105");
            See(host, "EnterSeriennummernPage");

            host.Scan("99999");
            See(host, "-- action sheet: Seriennummer 99999 existiert nicht.");
            Assert.True(host.Tap("12345-2"));
            See(host, "[SelectZustandPage]");
            Assert.True(host.Tap("Gebraucht"));
            See(host, "AR201604113-SN-VK - Gebraucht auf 1 gebucht");
            Assert.Contains("- 4 x Laufband", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ArtikelzustandAsksForTheMandatoryComment()
        {
            StartJob(host, "kommentarPflicht", "Artikelzustand", "[SelectLagerPlatzPage]");
            Assert.True(host.Type("Lagerplatz", "10.01.01"));
            See(host, "- 100 x Lacoste");

            host.Scan("737052895956");
            See(host, "toast: Bitte einen Kommentar eingeben.");
            Assert.Contains("[SelectArtikelPage]", host.Screen());
            Assert.True(host.Type("Kommentar", "beschädigt"));
            See(host, "[SelectZustandPage]");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoShowsTheScannedArticleAndOneOfItsPlaces()
        {
            StartJob(host, "admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See(host, "- Artikelname | Lacoste L.12.12. White Eau de Toilette 50 ml");
            Assert.Contains("[ArtikelPage]", host.Screen());

            Assert.True(host.Tap("Lagerplätze"));
            See(host, "- 100 auf 10.01.01");
            Assert.True(host.Tap("100 auf 10.01.01"));
            See(host, "[LagerPlatzPage]");
            Assert.Contains("- 100 x Lacoste L.12.12. White Eau de Toilette 50 ml", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoArticleImageTapOpensTheImagePage()
        {
            StartJob(host, "admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See(host, "[ArtikelPage]");

            Assert.True(host.Tap("image"));
            See(host, "== Bild [ImagePage]");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoChangesOnlyTheChangeableArticleDetails()
        {
            StartJob(host, "admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See(host, "- EAN | 737052895956");

            Assert.True(host.Tap("Artikelnummer"));
            See(host, "toast: Dieses Artikeldetail kann nicht geändert werden.");
            Assert.True(host.Tap("EAN"));
            See(host, "-- popup ChangeArtikelDetail");
            Assert.True(host.Type("737052895956", "4000000000001"));
            See(host, "- EAN | 4000000000001");
            Assert.Contains("toast: Artikeldetail geändert.", host.Screen());
            Assert.DoesNotContain("-- popup", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void InfoSetsAndRemovesTheDefaultPlace()
        {
            StartJob(host, "admin", "Info", "[SearchPage]");
            host.Scan("737052895956");
            See(host, "[ArtikelPage]");
            Assert.True(host.Tap("Vorgabeplatz"));

            Assert.True(host.Type("Vorgabeplatz", "10.01.02"));
            See(host, "toast: Vorgabeplatz geändert.");
            Assert.DoesNotContain("[Entfernen] (disabled)", host.Screen());
            Assert.True(host.Tap("Entfernen"));
            See(host, "[Entfernen] (disabled)");
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// Waits for the text on the screen; a failure shows the screen.
        /// </summary>
        internal static void See(Host host, string text)
        {
            Assert.True(host.WaitFor(text), host.Screen());
        }

        /// <summary>
        /// First start with the demo server (or the server at url), login of the user and the job from the side menu.
        /// </summary>
        internal static void StartJob(Host host, string user, string menuEntry, string firstPage, string url = "Fake")
        {
            See(host, "[EnterMobileServerPage]");
            Assert.True(host.Type("Adresse", url));
            See(host, "-- alert: Test erfolgreich");
            Assert.True(host.Tap("Speichern"));
            See(host, "[LoginPage]");
            Assert.True(host.Tap(user + " - "));
            Assert.True(host.Type("Passwort", "pass"));
            See(host, "[DashboardPage]");
            host.Menu();
            Assert.True(host.Tap(menuEntry));
            See(host, firstPage);
        }
    }

    /// <summary>
    /// Inventur against the mobile server stand-in, where the stocktake's remaining places live on the server.
    /// </summary>
    public class InventurServerJobTests : IClassFixture<MobileServerFixture>, IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "inventur-server-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Host host = new Host();
        private readonly MobileServerFixture server;

        public InventurServerJobTests(MobileServerFixture server)
        {
            this.server = server;
            host.Start(dataFolder);
        }

        public void Dispose()
        {
            host.Stop();
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public void InventurCountsDownTheRemainingPlacesOnTheServer()
        {
            InventurInfoJobTests.StartJob(host, "admin", "Inventur", "[SelectInventurPage]", server.Url);
            Assert.True(host.Tap("Inventur 2"));
            InventurInfoJobTests.See(host, "Ungezählte Plätze (10)");

            Assert.True(host.Tap("Platz leer"));
            InventurInfoJobTests.See(host, "Ungezählte Plätze (9)");
            Assert.True(host.Tap("Platz leer"));
            InventurInfoJobTests.See(host, "Ungezählte Plätze (8)");
            host.Back();
            InventurInfoJobTests.See(host, "Inventur 2 – Eingangsbereich | 4/21/2018 / 8 Plätze ungezählt");
            Assert.Empty(host.Crashes);
        }
    }
}
