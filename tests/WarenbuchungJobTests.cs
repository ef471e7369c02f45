using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Goods receipt (with and without an order), stock plus and stock minus, as a person runs them in demo mode.
    /// </summary>
    public class WarenbuchungJobTests : AppTests
    {

        /// <summary>
        /// User weEkEingabe is asked for the purchase price of a new article; the booking lands on the place.
        /// </summary>
        [Fact]
        public void WareneingangWithPurchasePriceBooksOntoThePlace()
        {
            LogIn("weEkEingabe");
            OpenOrderForCrosstrainer("Wareneingang");

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("-- popup Einkaufspreis"));
            Assert.True(host.Tap("1"));
            Assert.True(host.Tap("2"));
            Assert.True(host.Tap("OK"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.DoesNotContain("-- popup", host.Screen());
            Assert.Contains("1/3 x Crosstrainer", host.Screen());

            Assert.True(host.Type("Lagerplatz", "5"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 5 eingelagert."));
            Assert.True(host.WaitFor("[SelectArtikelPage]"));
            Assert.True(host.WaitFor("- 1 auf 5"));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The demo refuses place 20: the error shows and the article stays on the place page. Another place
        /// completes the order, which is closed, and the selection page starts empty. By supplier, the open
        /// quantities of two orders add up, and articles of two orders are stored together onto one place.
        /// </summary>
        [Fact]
        public void WareneingangOnARefusedPlaceShowsTheError()
        {
            LogIn("admin");
            OpenOrderForCrosstrainer("Wareneingang", "BE2017111024");
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));

            Assert.True(host.Type("Lagerplatz", "20"));
            Assert.True(host.WaitFor("toast: Lagerplatz existiert nicht"));
            Assert.Contains("[SelectLagerPlatzPage]", host.Screen());
            Assert.Contains("1/1 x Crosstrainer", host.Screen());

            Assert.True(host.Type("Lagerplatz", "13"));
            Assert.True(host.WaitFor("Wareneingang abschließen?"));
            Assert.True(host.Tap("Abschließen"));
            Assert.True(host.WaitFor("[SelectBestellungOrLieferantPage]"));
            Assert.Contains("[Weiter] (disabled)", host.Screen());

            // by supplier: the open quantities of both of Nordwind's orders are summed, the next page follows on
            Assert.True(host.Tap("Lieferant"));
            Assert.True(host.Type("Artikelnummer", "AR20160462-MHD"));
            Assert.True(host.Tap("Nordwind Sporthandel"));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.Slide(2));
            See("- 6 von 6 offen: Erdbeer-Smoothie");
            Assert.Contains("- 22 von 22 offen: Müsliriegel", host.Screen());
            Assert.True(host.Scroll());
            See("Fitnesstracker");

            // two articles of two of Alpenblick's orders booked together onto one place
            host.Back();
            Assert.True(host.Tap("clear.png"));
            Assert.True(host.Type("Artikelnummer", "AR20160420-003"));
            Assert.True(host.Tap("Alpenblick Sporthandel"));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.Type("Artikelnummer", "AR20160420-003"));
            Assert.True(host.Type("Lagerplatz", "AR2016047-MHD-VAR"));
            Assert.True(host.Type("Charge", "C1"));
            Assert.True(host.Type("MHD", new DateTime(2030, 12, 31).ToShortDateString()));
            Assert.True(host.Type("Lagerplatz", "1"));
            See("toast: 2 Stück auf 1 eingelagert.");

            // the grouped list of stored articles loads its next page when its last row appears
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.Type("Lagerplatz", "5"));
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.Type("Lagerplatz", "6"));
            See("- 1 auf 6");
            Assert.DoesNotContain("Isotonischer", host.Screen());
            Assert.True(host.Scroll());
            See("# 1 × Isotonischer Drink");
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// A receipt without an order creates a new order for the supplier, which is then completed in part
        /// and offered again, then completed in full and no longer offered. A received serial joins the stored ones.
        /// </summary>
        [Fact]
        public void FreierWareneingangBooksANewOrderAndOffersItAgain()
        {
            LogIn("admin");
            OpenFromMenu("Freier Wareneingang");
            Assert.True(host.WaitFor("Alpenblick Sporthandel"));
            Assert.True(host.Tap("Alpenblick Sporthandel"));
            Assert.True(host.Type("Lieferschein", "LS-1"));
            Assert.True(host.WaitFor("[SelectArtikelPage]"));

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.True(host.Type("Lagerplatz", "5"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 5 eingelagert."));
            Assert.True(host.WaitFor("abschließen]"));
            Assert.Contains("- 1 auf 5", host.Screen());

            // booked again onto the same place: one row holding both bookings
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.True(host.Type("Lagerplatz", "5"));
            Assert.True(host.WaitFor("- 2 auf 5"));
            Assert.Contains("# 2 × Crosstrainer", host.Screen());
            Assert.DoesNotContain("- 1 auf 5", host.Screen());

            Assert.True(host.Tap("abschließen"));
            Assert.True(host.WaitFor("komplett oder nur teilweise abschließen?"));
            Assert.True(host.Tap("Teilweise"));
            Assert.True(host.WaitFor("teilweise abgeschlossen."));
            Assert.True(host.WaitFor("[SelectLieferantPage]"));
            // the delivery note was cleared with the receipt, and the entry shows it
            Assert.DoesNotContain("LS-1", host.Screen());

            // the order of today is offered again to the same supplier
            Assert.True(host.Tap("Alpenblick Sporthandel"));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("-- action sheet: Bestellung wählen"));
            Assert.Contains("[BE", host.Screen());

            // completed in full, it is no longer offered
            Assert.True(host.Tap("BE2"));
            Assert.True(host.WaitFor("abschließen]"));
            Assert.True(host.Tap("abschließen"));
            Assert.True(host.Tap("Komplett"));
            Assert.True(host.WaitFor("abgeschlossen."));
            Assert.True(host.Tap("Alpenblick Sporthandel"));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("[SelectArtikelPage]"));
            Assert.DoesNotContain("Bestellung wählen", host.Screen());

            Assert.True(host.Type("Artikelnummer", "AR201604113-SN-VK"));
            Assert.True(host.WaitFor("EnterSeriennummernPage"));
            Assert.True(host.Type("Seriennummer", "F-9"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.True(host.Type("Lagerplatz", "22"));
            Assert.True(host.WaitFor("toast: 1 Stück auf 22 eingelagert."));
            OpenFromMenu("Artikelzustand");
            Assert.True(host.Type("Lagerplatz", "22"));
            Assert.True(host.Type("Artikelnummer", "AR201604113-SN-VK"));
            Assert.True(host.Type("Seriennummer", "12345-1"));
            Assert.True(host.WaitFor("[SelectZustandPage]"));
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void PlusbuchungRaisesTheStockOnThePlace()
        {
            LogIn("admin");
            OpenFromMenu("Plusbuchung");
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.True(host.WaitFor("- 8 (2)"));

            Assert.True(host.Type("Lagerplatz", "8"));
            Assert.True(host.WaitFor("toast: 01-02-08 auf 8 gebucht, Bestand: 3."));
            Assert.Contains("[SelectArtikelPage]", host.Screen());

            // an article number of two articles asks once on the page shown again after the booking
            host.Scan("987654-1");
            Assert.True(host.Tap("987654-1: gleiche"));
            Assert.True(host.WaitFor("[SelectLagerPlatzPage]"));
            Assert.DoesNotContain("-- action sheet", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void MinusbuchungLowersTheStockOnThePlace()
        {
            LogIn("admin");
            OpenFromMenu("Minusbuchung");
            Assert.True(host.Type("Lagerplatz", "8"));
            Assert.True(host.WaitFor("2 x Crosstrainer"));

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("toast: 01-02-08 von 8 abgebucht, Bestand: 1."));
            Assert.Contains("[SelectLagerPlatzPage]", host.Screen());
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("1 x Crosstrainer"));

            // place 19 holds the MHD article as 1, 1 and 7 units: the chosen date's row goes down
            host.Back();
            Assert.True(host.Type("Lagerplatz", "19"));
            Assert.True(host.WaitFor("7 x MHD"));
            Assert.True(host.Tap("7 x MHD"));
            Assert.True(host.Tap("OK"));
            Assert.True(host.WaitFor("toast: 01039922-0001 von 19 abgebucht, Bestand: 6."));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// User kommentarPflicht must give a comment: without one nothing is booked.
        /// </summary>
        [Fact]
        public void MinusbuchungWithoutTheMandatoryCommentIsRefused()
        {
            LogIn("kommentarPflicht");
            OpenFromMenu("Minusbuchung");
            Assert.True(host.Type("Lagerplatz", "8"));
            Assert.True(host.WaitFor("2 x Crosstrainer"));

            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor("toast: Bitte einen Kommentar eingeben."));
            Assert.Contains("[SelectArtikelPage]", host.Screen());

            Assert.True(host.Type("Kommentar", "beschädigt"));
            Assert.True(host.WaitFor("toast: 01-02-08 von 8 abgebucht, Bestand: 1."));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// Scans the Crosstrainer to find its open orders and continues with order BE2017111023.
        /// </summary>
        private void OpenOrderForCrosstrainer(string menuButton, string bestellung = "BE2017111023")
        {
            OpenFromMenu(menuButton);
            Assert.True(host.WaitFor("[SelectBestellungOrLieferantPage]"));
            Assert.True(host.Type("Artikelnummer", "01-02-08"));
            Assert.True(host.WaitFor(bestellung));
            Assert.True(host.Tap(bestellung));
            Assert.True(host.Tap("Weiter"));
            Assert.True(host.WaitFor("[SelectArtikelPage]"));
        }
    }
}
