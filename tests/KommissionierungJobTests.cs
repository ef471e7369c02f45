using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Batch picking, rolling picking onto a cart of boxes and filling shipping boxes, run in demo mode through the
    /// host.
    /// </summary>
    public class KommissionierungJobTests : AppTests
    {

        [Fact]
        public void SammelkommissionierungPicksAListToTheEnd()
        {
            StartJob("admin", "Sammelkommissionierung", "[SelectPicklistePage]");
            Assert.True(host.Tap("1 - Zone A-D Fitness"));
            Assert.True(host.WaitFor("Pickliste 1 [PickArtikelPage]"));
            Assert.Contains("Laufband", host.Screen());

            host.Scan("123456700105");
            Assert.True(host.WaitFor("Crosstrainer"));
            host.Scan("123456706127");

            Assert.True(host.WaitFor("toast: Pickliste 1 abgeschlossen."));
            Assert.Contains("Zuletzt gepickt: Pickliste 1", host.Screen());
            Assert.DoesNotContain("1 - Zone A-D Fitness", host.Screen());

            // Another MHD for the rest of a partial pick books the unit and keeps the rest open.
            Assert.True(host.Tap("4 - Zone"));
            Assert.True(host.WaitFor("Pickliste 4 [PickArtikelPage]"));
            Assert.True(host.Tap("1 x MHD"));
            host.Scan("4260144929324");
            See("-- action sheet: Mindermenge");
            Assert.True(host.Tap("Anderes MHD"));
            See("AS5130");
            Assert.True(host.Tap("Übersicht"));
            See("- 15 | 1 x 01039922-0001 (disabled)");
            Assert.Contains(host.Screen().Split('\n'), line => line.EndsWith("- 15 | 1 x 01039922-0001"));
            host.Back();
            Assert.True(host.Tap("1 x Charge: 4711"));
            host.Scan("4250031351305");
            See("30637");
            Assert.True(host.Tap("1 x Charge: 5048 MHD: "));
            host.Scan("4044782906903");
            See("Energy Cake");

            // The rest comes from the bin's only MHD left, which the page offers no choice of.
            host.Scan("4260144929324");
            See("toast: Pickliste 4 abgeschlossen.");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void SammelkommissionierungRefusesMoreThanThePickQuantity()
        {
            StartJob("admin", "Sammelkommissionierung", "[SelectPicklistePage]");
            Assert.True(host.Tap("1 - Zone A-D Fitness"));
            Assert.True(host.WaitFor("[PickArtikelPage]"));

            Assert.True(host.Tap("+"));
            Assert.True(host.Type("Artikelnummer", "123456700105"));

            Assert.True(host.WaitFor("toast: Die Menge ist größer als die Pickmenge."));
            Assert.Contains("Laufband", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void RollendeKommissionierungPutsThePickIntoTheBoxOfTheOrderAndSwapsBoxes()
        {
            StartRoKoList("admin");
            Assert.True(host.Tap("Workflows"));
            Assert.True(host.Tap("Auftrag_Ereignis_manuell"));
            See("toast: Workflow ausgeführt.");

            host.Scan("123456703532");
            Assert.True(host.WaitFor("1 × AR20160463-MHD in Box 1 legen und Box scannen."));
            host.Scan("1");
            Assert.True(host.WaitFor("Proteinriegel, Nougat"));
            Assert.True(host.Tap("Boxen"));
            Assert.True(host.WaitFor("Box 1 – Bestellung AU201003246 | Ist: 1, Soll: 5"));

            // Two boxes marked beside their rows swap their orders and contents.
            Assert.True(host.Tap("check Box 1 – Bestellung"));
            Assert.True(host.Tap("check Box 3"));
            Assert.True(host.WaitFor("Artikel in Box 1"));
            Assert.True(host.Tap("Tauschen"));
            Assert.True(host.Tap("Tauschen"));

            Assert.True(host.WaitFor("Boxen getauscht: Inhalt von Box 1 und Box 3 tauschen."));
            Assert.Contains("Box 3 – Bestellung AU201003246 | Ist: 1, Soll: 5", host.Screen());

            // The order's next pick goes into the box that now holds the order.
            Assert.True(host.Tap("OK"));
            host.Back();
            See("[PickArtikelPage]");
            host.Scan("123456703528");
            See("3 × AR20160464-MHD in Box 3 legen und Box scannen.");
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// With shipping boxes after rolling picking, a finished cart is repacked box by box into the shipping boxes
        /// and is empty again.
        /// </summary>
        [Fact]
        public void RollendeKommissionierungRepacksTheFinishedCart()
        {
            StartRoKoList("versandBoxenMitRoKo");
            PickOntoTheCartAndRepack(("123456703532", "1", "Proteinriegel, Nougat"), ("123456703528", "1", "Müsliriegel"),
                ("123456703519", "1", "Erdbeer-Smoothie"), ("123456703591", "2", "Kiwi-Smoothie"), ("123456703546", "2", "In Box 101"));
            Assert.Contains("RoKo | 10 frei, 0 belegt", host.Screen());

            // A list picked onto a cart is no list for Boxen füllen.
            Assert.True(host.Tap("OK"));
            OpenFromMenu("Boxen füllen");
            See("6 - Boxen");
            Assert.DoesNotContain("9 - Boxen", host.Screen());

            // The same orders picked again are added to what the shipping box already holds.
            OpenFromMenu("Rollende Kommissionierung");
            See("[SelectPickwagenPage]");
            Assert.True(host.Tap("RoKo"));
            See("[CreatePicklistePage]");
            Assert.True(host.Tap("Boxen (5)"));
            PickOntoTheCartAndRepack(("123456703532", "1", "Müsliriegel"), ("123456703519", "1", "Erdbeer-Smoothie"),
                ("123456703591", "2", "Kiwi-Smoothie"), ("123456703546", "2", "In Box 101"));
            Assert.True(host.Tap("OK"));
            OpenFromMenu("Info");
            See("[SearchPage]");
            Assert.True(host.Tap("Box"));
            host.Scan("101");
            See("- 3 x Proteinriegel, Nougat, 4er Pack");
            Assert.Contains("- 2 x Proteinriegel, Müsli, 4er Pack", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void BoxenFuellenFillsTheBoxOfTheOrder()
        {
            StartJob("admin", "Boxen füllen", "[SelectPicklistePage]");
            // An open list is none to fill, and binds no box.
            host.Scan("4");
            See("toast: Nicht gefunden.");
            Assert.True(host.Tap("3 - Boxen"));
            Assert.True(host.WaitFor("# 4 | Box 101 | Bestellung AU201003243 | 0"));

            host.Scan("123456703532");
            Assert.True(host.WaitFor("1 × AR20160463-MHD in die Box legen und Box scannen."));
            host.Scan("101");

            Assert.True(host.WaitFor("# 3 | Box 101 | Bestellung AU201003243 | 1"));
            Assert.Contains("- 0 | Proteinriegel, Müsli, 4er Pack | 1", host.Screen());

            // Another box swapped in takes the order, its content and the next article.
            host.Scan("123456703519");
            See("in die Box legen und Box scannen.");
            host.Scan("103");
            Assert.True(host.Tap("Tauschen"));
            See("Box 101 wurde mit Box 103 getauscht.");
            Assert.True(host.Tap("OK"));
            See("# 2 | Box 103 | Bestellung AU201003243 | 2");
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void BoxenFuellenRefusesAnotherBoxWithoutDirectSwap()
        {
            StartJob("versandBoxenMitRoKo", "Boxen füllen", "[SelectPicklistePage]");
            Assert.True(host.Tap("3 - Boxen"));
            Assert.True(host.WaitFor("[FillBoxesPage]"));
            host.Scan("123456703532");
            Assert.True(host.WaitFor("in die Box legen und Box scannen."));

            host.Scan("102");

            Assert.True(host.WaitFor("toast: Falsche Box."));
            Assert.Contains("# 4 | Box 101 | Bestellung AU201003243 | 0", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// With the quantity to confirm, another article of the cart scanned into the confirmation confirms nothing;
        /// the expected article does.
        /// </summary>
        [Fact]
        public void BoxenFuellenConfirmsTheQuantityOnlyWithTheExpectedArticle()
        {
            StartJob("bestaetigen", "Boxen füllen", "[SelectPicklistePage]");
            Assert.True(host.Tap("3 - Boxen"));
            Assert.True(host.WaitFor("[FillBoxesPage]"));
            Assert.True(host.Tap("Proteinriegel, Nougat"));
            Assert.True(host.Tap("OK"));
            See("Menge für Artikel AR20160464-MHD bestätigen.");

            host.Scan("123456703532");
            Assert.Contains("Menge für Artikel AR20160464-MHD bestätigen.", host.Screen());
            Assert.DoesNotContain("in die Box legen", host.Screen());
            host.Scan("123456703528");
            See("2 × AR20160464-MHD in die Box legen und Box scannen.");
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// Each article into its cart box (the next pick shown after it), then both cart boxes repacked.
        /// </summary>
        private void PickOntoTheCartAndRepack(params (string Artikel, string Box, string Next)[] picks)
        {
            foreach (var (artikel, box, next) in picks)
            {
                host.Scan(artikel);
                See("[SelectBoxPage]");
                host.Scan(box);
                See(next);
            }

            Assert.Contains("Von Box 1", host.Screen());
            Assert.True(host.Tap("Fertig"));
            See("Von Box 2");
            Assert.True(host.Tap("Fertig"));
            See("-- alert: Kommissionierung beendet");
        }

        private void StartRoKoList(string user)
        {
            StartJob(user, "Rollende Kommissionierung", "[SelectPickwagenPage]");
            Assert.True(host.Tap("RoKo"));
            Assert.True(host.WaitFor("[CreatePicklistePage]"));
            Assert.True(host.Tap("Boxen (5)"));
            Assert.True(host.WaitFor("toast: 2 Bestellungen reserviert."));
            Assert.Contains("[PickArtikelPage]", host.Screen());
        }
    }
}
