using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Moves between places, put-away from the goods-receipt place, collective moves via a transfer place and
    /// replenishment, as a person runs them in demo mode.
    /// </summary>
    public class UmlagerungJobTests : AppTests
    {

        /// <summary>
        /// One of the two Crosstrainers on place 22 goes to place 5, also after the app was paused on the target
        /// page; back on the source page, 22 holds one.
        /// </summary>
        [Fact]
        public void UmlagerungMovesTheArticleToTheTargetPlace()
        {
            LogIn("admin");
            OpenFromMenu("Umlagerung");
            Assert.True(host.Type("Lagerplatz", "22"));
            Assert.True(host.WaitFor("2 x Crosstrainer"));

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForArtikelListPage]"));
            Assert.Contains("1/2 x Crosstrainer", host.Screen());
            // a scanner paired meanwhile pauses and resumes the app: the page shown again keeps its article
            host.Pair("00:11:22:33:44:55", "Handscanner");
            Assert.Contains("1/2 x Crosstrainer", host.Screen());
            Assert.True(host.Type("Lagerplatz", "5"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 5 umgelagert."));
            Assert.True(host.WaitFor("[SelectQuellLagerPlatzPage]"));

            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("1 x Crosstrainer"));

            // place 19 holds the MHD article as 1, 1 and 7 units: the chosen date's row moves
            host.Back();
            Assert.True(host.Type("Lagerplatz", "19"));
            Assert.True(host.WaitFor("7 x MHD"));
            Assert.True(host.Tap("7 x MHD"));
            Assert.True(host.WaitFor("picker \"MHD\": 7 x MHD: 1/3/2050"));
            Assert.True(host.Tap("7 x MHD: 1/3/2050"));
            Assert.True(host.Tap("OK"));
            Assert.True(host.Type("Lagerplatz", "14"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 14 umgelagert."));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("6 x MHD: 1/3/2050"));
            Assert.Contains("1 x MHD: 1/1/2050", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The demo refuses place 20 as a target: the error shows and the article stays on the target page.
        /// </summary>
        [Fact]
        public void UmlagerungOntoARefusedPlaceShowsTheError()
        {
            LogIn("admin");
            OpenFromMenu("Umlagerung");
            Assert.True(host.Type("Lagerplatz", "22"));
            Assert.True(host.WaitFor("2 x Crosstrainer"));
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForArtikelListPage]"));

            Assert.True(host.Type("Lagerplatz", "20"));
            Assert.True(host.WaitFor("toast: Lagerplatz existiert nicht"));
            Assert.Contains("[SelectZielLagerPlatzForArtikelListPage]", host.Screen());
            Assert.Contains("1/2 x Crosstrainer", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// Both BMX bikes from the goods-receipt place "we" go to place 3; the emptied place ends the put-away.
        /// </summary>
        [Fact]
        public void EinlagerungOfTheArticlesEmptiesTheGoodsReceiptPlace()
        {
            LogIn("admin");
            OpenFromMenu("Einlagerung");
            Assert.True(host.WaitFor("we (2)"));
            Assert.True(host.Tap("we (2)"));
            Assert.True(host.WaitFor("2 x BMX-Rad"));

            Assert.True(host.Tap("+"));
            Assert.True(host.Type("Artikelnummer", "AR20160446-UVP"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForArtikelListPage]"));
            Assert.Contains("2/2 x BMX-Rad", host.Screen());
            Assert.True(host.Type("Lagerplatz", "3"));
            Assert.True(host.WaitFor("toast: 2 Stück auf 3 eingelagert."));
            Assert.True(host.WaitFor("-- alert: Einlagerung abgeschlossen"));
            Assert.Contains("[SelectWarenEingangsPlatzPage]", host.Screen());
            Assert.Contains("we (0)", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The whole goods-receipt place goes to place 4 at once.
        /// </summary>
        [Fact]
        public void EinlagerungOfTheCompletePlaceMovesEverything()
        {
            LogIn("admin");
            OpenFromMenu("Einlagerung");
            Assert.True(host.WaitFor("we (2)"));
            Assert.True(host.Tap("we (2)"));
            Assert.True(host.WaitFor("2 x BMX-Rad"));

            Assert.True(host.Tap("Kompletter Platz"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForKomplettenPlatzPage]"));
            Assert.True(host.Type("Lagerplatz", "4"));
            Assert.True(host.WaitFor("toast: Auf 4 eingelagert."));
            Assert.True(host.WaitFor("[SelectWarenEingangsPlatzPage]"));
            Assert.True(host.WaitFor("we (0)"));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// A Crosstrainer from place 22 onto Karls Umlagerungsplatz, then from there (Zielplatz) to place 6.
        /// </summary>
        [Fact]
        public void SammelUmlagerungMovesViaTheTransferPlace()
        {
            LogIn("admin");
            OpenTransferPlaceWithSource22();

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("toast: 1 Stück auf Karls Umlagerungsplatz umgelagert."));
            Assert.True(host.WaitFor("[SelectQuellLagerPlatzPage]"));
            Assert.Contains("1 x Crosstrainer", host.Screen());

            Assert.True(host.Tap("Zielplatz"));
            Assert.True(host.WaitFor("[SelectArtikelForZielPlatzPage]"));
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForArtikelListPage]"));
            Assert.True(host.Type("Lagerplatz", "6"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 6 umgelagert."));
            Assert.True(host.WaitFor("[SelectQuellLagerPlatzPage]"));
            Assert.True(host.WaitFor("[Zielplatz] (disabled)"));
            Assert.DoesNotContain("Crosstrainer", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The complete place 22 onto the transfer place, then the transfer place into the warehouse Standardlager.
        /// </summary>
        [Fact]
        public void SammelUmlagerungMovesThePlaceIntoAnotherWarehouse()
        {
            LogIn("admin");
            OpenTransferPlaceWithSource22();

            Assert.True(host.Tap("Kompletter Platz"));
            Assert.True(host.WaitFor("toast: Platz auf Karls Umlagerungsplatz umgelagert."));
            Assert.True(host.WaitFor("2 x Laufband"));

            Assert.True(host.Tap("Anderes Lager"));
            Assert.True(host.WaitFor("[SelectLagerPage]"));
            Assert.True(host.WaitFor("Standardlager"));
            Assert.True(host.Tap("Standardlager"));
            Assert.True(host.Tap("Buchen"));
            Assert.True(host.WaitFor("toast: Platz in Lager Standardlager umgelagert."));
            Assert.True(host.WaitFor("[SelectQuellLagerPlatzPage]"));
            Assert.True(host.WaitFor("[Anderes Lager] (disabled)"));
            Assert.DoesNotContain("Laufband", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// User nurStreckenlager has only the Streckenlager mode, which offers no goods-receipt entries.
        /// </summary>
        [Fact]
        public void AnderesLagerOffersOnlyTheModesOfTheUsersRights()
        {
            LogIn("nurStreckenlager");
            OpenTransferPlaceWithSource22();
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("toast: 1 Stück auf Karls Umlagerungsplatz umgelagert."));

            Assert.True(host.Tap("Anderes Lager"));
            Assert.True(host.WaitFor("WMS Lager"));
            Assert.Contains("segments: <Streckenlager>", host.Screen());
            Assert.DoesNotContain("Wareneingang", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The dynamic list's first article goes onto the transfer place and from there to place 9; the list goes on
        /// with the next article.
        /// </summary>
        [Fact]
        public void NachschubMovesTheSuggestedArticleToTheTargetPlace()
        {
            LogIn("admin");
            OpenFromMenu("Nachschub");
            Assert.True(host.WaitFor("Dynamische Nachschubliste"));
            Assert.True(host.Tap("Dynamische Nachschubliste"));
            Assert.True(host.WaitFor("[SelectUmlagerungsPlatzPage]"));
            Assert.True(host.Tap("Karls Umlagerungsplatz"));
            Assert.True(host.WaitFor("[SelectNachschubModePage]"));
            Assert.True(host.WaitFor("Kinder-Jogginghose, 128"));
            Assert.Contains("A.01.22", host.Screen());

            Assert.True(host.Type("Artikelnummer", "AR20160420-003"));
            Assert.True(host.WaitFor("toast: 1 Stück auf Karls Umlagerungsplatz umgelagert."));
            Assert.True(host.WaitFor("Milch 1l"));

            Assert.True(host.Tap("Zielplatz"));
            Assert.True(host.WaitFor("[SelectArtikelForZielPlatzPage]"));
            Assert.True(host.Type("Artikelnummer", "AR20160420-003"));
            Assert.True(host.WaitFor("[SelectZielLagerPlatzForArtikelListPage]"));
            Assert.True(host.Type("Lagerplatz", "9"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 9 umgelagert."));
            Assert.True(host.WaitFor("[SelectNachschubModePage]"));
            Assert.Contains("Milch 1l", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// Sammelumlagerung with Karls Umlagerungsplatz and the source place 22.
        /// </summary>
        private void OpenTransferPlaceWithSource22()
        {
            OpenFromMenu("Sammelumlagerung");
            Assert.True(host.WaitFor("Karls Umlagerungsplatz"));
            Assert.True(host.Tap("Karls Umlagerungsplatz"));
            Assert.True(host.WaitFor("[SelectQuellLagerPlatzPage]"));
            Assert.True(host.Type("Lagerplatz", "22"));
            Assert.True(host.WaitFor("[SelectArtikelForUmlagerungsPlatzPage]"));
            Assert.True(host.WaitFor("2 x Crosstrainer"));
        }
    }
}
