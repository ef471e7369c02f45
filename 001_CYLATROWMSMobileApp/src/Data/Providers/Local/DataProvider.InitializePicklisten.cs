/*
 * Fills the local DataProvider with in-memory demo data: articles and one packaging unit,
 * placeholder images, picking carts with their box places, inventories, pick list templates and
 * pick lists, plus a text summary of the data. The methods share the partial class's lists and id
 * counters, so they must run in order: articles before images and cart stock, storage areas before
 * templates, and templates and orders before pick lists. Most lookups use First, so a name, number
 * or short code that is missing throws InvalidOperationException instead of quietly skipping the
 * entry. Three of the pick lists are picked straight away through PickDatenWithNextPick and
 * PickArtikel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        private void InitializeArtikel()
        {
            // Both lists are replaced, not cleared, so running this again drops every article and
            // packaging unit from an earlier run.
            artikelList = new List<ArtikelForFake>();
            gebindeList = new List<GebindeForFake>();

            // First throws if ZutandList is empty, so the condition list must be filled before
            // this runs. Every article below gets this same first entry.
            var zustand = ZutandList.First();

            AddArtikel(new ArtikelForFake() { Name = "Crosstrainer", Nummer = "01-02-08", Barcode = "123456706127", IsLagerArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Laufband", Nummer = "AR201604113-SN-VK", Barcode = "123456700105", IsLagerArtikel = true, IsSeriennummerverfolgung = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Isotonischer Drink, 0,5-Liter-Flasche", Nummer = "AR2016047-MHD-VAR", Barcode = "123456706136", IsMhdArtikel = true, IsChargeArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Kinder-Jogginghose, 128", Nummer = "AR20160420-003", Barcode = "123456705119", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Erdbeer-Smoothie, 0,2 Liter", Nummer = "AR20160462-MHD", Barcode = "123456703591", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Kiwi-Smoothie, 0,2 Liter", Nummer = "AR201604622-MHD-ATT", Barcode = "123456703546", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Proteinriegel, Müsli, 4er Pack", Nummer = "AR20160463-MHD", Barcode = "123456703532", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Proteinriegel, Nougat, 4er Pack", Nummer = "AR20160464-MHD", Barcode = "123456703528", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Müsliriegel, 8x80g", Nummer = "AR20160465-MHD", Barcode = "123456703519", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Fitnesstracker", Nummer = "01-02-09", Barcode = "123456703306", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Pulsuhr", Nummer = "AR201604681-UVP", Barcode = "123456703290", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Langhantelstange, 180 cm", Nummer = "AR2016045-XS", Barcode = "123456706154", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Magnesia, am Stück", Nummer = "AR2016049-TB-IV", Barcode = "123456706118", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Yogamatte", Nummer = "AR201604111", Barcode = "123456700123", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Trampolin", Nummer = "AR201604112-VGS", Barcode = "123456700114", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Fahrradhandschuhe", Nummer = "AR20160471-MB", Barcode = "123456703041", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Skiwachs", Nummer = "AR201604861-TB", Barcode = "123456701681", IsTeilbar = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Joola Falcon Medium Tischtennisschläger Griff Anatomisch", Nummer = "JO61386", Barcode = "4002560613863", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Porsche Design The Essence Eau de Toilette 80 ml", Nummer = "AN3159", Barcode = "3351500800001", Faktor = 1, ZustandId = zustand });
            // The packaging unit points at the perfume article that AddArtikel has just
            // registered. Its Faktor of 3 against the article's Faktor of 1 models a pack of three
            // single units. It has its own barcode, so scanning it can be told apart from scanning
            // the single item. The lookup has to come after that AddArtikel call, or First finds
            // nothing and throws.
            gebindeList.Add(new GebindeForFake() { Faktor = 3, EinzelArtikel = artikelList.First(a => a.Barcode == "3351500800001"), Barcode = "3351500800001_3" });
            AddArtikel(new ArtikelForFake() { Name = "Milch 1l", Nummer = "MI0001-MHD", Barcode = "123456707136", IsMhdArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Milchkännchen", Nummer = "MI0002", Barcode = "123456707137", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Energy Cake Riegel 24x125g Mandel", Nummer = "01039922-0001", Barcode = "4260144929324", IsMhdArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", Nummer = "AS5130", Barcode = "4250031351305", IsChargeArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Weider 52% Protein Bar 24x50g Milchschokolade", Nummer = "30637", Barcode = "4044782906903", IsMhdArtikel = true, IsChargeArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Energy Cake Riegel 24x125g Kokos", Nummer = "01039922-00010", Barcode = "4260144929322", IsMhdArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "All Stars Hy-Pro Deluxe Bar 24x100g Kokos", Nummer = "AS51300", Barcode = "42500313513050", IsChargeArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Weider 52% Protein Bar 24x50g Kokos", Nummer = "306307", Barcode = "40447829069030", IsMhdArtikel = true, IsChargeArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Lacoste L.12.12. White Eau de Toilette 50 ml", Nummer = "AN10220", Barcode = "737052895956", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Lacoste pour Femme SET - EDP 50 ml + DG 50 ml + BC 50 ml", Nummer = "AN2113", Barcode = "737052532592", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "BMX-Rad", Nummer = "AR20160446-UVP", Barcode = "0123456703926", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Box-Trainingsset", Nummer = "AR201604103", Barcode = "123456700531", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Energy Cake Riegel 24x125g Schnitzel", Nummer = "01039922-00011", Barcode = "4260144929323", IsMhdArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "Trinkflasche XL", Nummer = "01039922-00012", Barcode = "4260145929324", ZustandId = zustand });
            // These four articles cross their identifiers on purpose: article 1's Barcode equals
            // article 2's Nummer and the other way round, and articles 3 and 4 do the same. One
            // scanned value therefore matches one article by barcode and another by number.
            // Article 3 also has an MHD, so that case is covered for both kinds of article.
            AddArtikel(new ArtikelForFake() { Name = "gleiche Artikelkennung 1", Nummer = "987654-1", Barcode = "987654-2", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "gleiche Artikelkennung 2", Nummer = "987654-2", Barcode = "987654-1", ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "gleiche Artikelkennung 3 (MHD)", Nummer = "987654-3", Barcode = "987654-4", IsMhdArtikel = true, ZustandId = zustand });
            AddArtikel(new ArtikelForFake() { Name = "gleiche Artikelkennung 4", Nummer = "987654-4", Barcode = "987654-3", ZustandId = zustand });
        }

        /// <summary>
        /// The demo data has no pictures: every article gets the blank 1x1 placeholder, stored
        /// under the article's Key, which is what ImageService looks images up by.
        /// </summary>
        private void InitializeImages()
        {
            // This reads artikelList, so InitializeArtikel must run first, or the image list comes
            // out empty. The Base64 text is decoded once per article, so each Image holds its own
            // byte array.
            images = artikelList
                .Select(a => new Image() { Key = a.Key, Bild = Convert.FromBase64String(Image.PlaceholderImage), Breite = 1, Hoehe = 1 })
                .ToList();
        }

        /// <summary>
        /// Builds a readable dump of the demo data, one "= Section =" heading per entity type, each
        /// filled by its own Generate…Log helper. The last section is fixed text and is not derived
        /// from the data.
        /// </summary>
        private string GenerateLog()
        {
            var sb = new StringBuilder("DataProvider");
            sb.AppendLine();
            sb.AppendLine("= Artikel =");
            sb.Append(GenerateArtikelLog());
            sb.AppendLine();
            sb.AppendLine("= Lieferanten =");
            sb.Append(GenerateLieferantenLog());
            sb.AppendLine();
            sb.AppendLine("= LieferantenBestellungen =");
            sb.Append(GenerateLieferantenBestellungenLog());
            sb.AppendLine();
            sb.AppendLine("= Bestellungen =");
            sb.Append(GenerateBestellungenLog());
            sb.AppendLine();
            sb.AppendLine("= Lagerplätze =");
            sb.Append(GenerateLagerPlaetzeLog());
            sb.AppendLine();
            sb.AppendLine("= Spezialitäten =");
            sb.AppendLine("- Auf LagerPlatz 20 kann nicht eingelagert werden (wirft Fehler)");
            sb.AppendLine();
            return sb.ToString();
        }
     
        private void AddLagerBereichToVorlage(PicklistenVorlageForFake vorlage, string bereichsKuerzel)
        {
            // The area is looked up by its short code among the already built lagerBereiche. An
            // unknown code throws, and the same area object is shared by every template that names
            // it.
            vorlage.LagerBereiche.Add(lagerBereiche.First(b => b.Kuerzel == bereichsKuerzel));
        }

        private void InitializeKommissionierwagen()
        {
            // All storage places here take their Keys from the shared latestLagerplatzId counter.
            // Starting from n, the defaults get n+1 and n+2, boxes 101–110 get n+3 to n+12, the
            // RoKo boxes get n+13 to n+22 and the Pick boxes get n+23 to n+27. Keys therefore
            // never clash with places made elsewhere through the same counter.
            defaultPickwagen = new WarenLagerPlatzForFake() { Key = ++latestLagerplatzId, Name = "DefaultPickwagen" };
            defaultBoxenPlatz = new WarenLagerPlatzForFake() { Key = ++latestLagerplatzId, Name = "DefaultBoxenPlatz" };
            for (int i = 101; i <= 110; i++)
            {
                // These ten boxes are only attached to defaultBoxenPlatz. They belong to no cart,
                // and no stock is put on them.
                var boxenplatz = new WarenLagerPlatzForFake() { Key = ++latestLagerplatzId, Name = $"{i}" };
                defaultBoxenPlatz.Boxen.Add(boxenplatz);
            }


            kommissionierwagen = new List<KommissionierwagenForFake>();
            var defaultBoxwagen = new KommissionierwagenForFake() { Name = "RoKo" };
            for (int i = 1; i <= 10; i++)
            {
                // RoKo's boxes are named 1 to 10 and are left empty.
                var platz = new WarenLagerPlatzForFake() { Key = ++latestLagerplatzId, Name = $"{i}" };
                defaultBoxwagen.AddBox(platz);
            }
            AddKommissionierwagen(defaultBoxwagen);

            var pickwagen = new KommissionierwagenForFake() { Name = "Pick" };
            for (int i = 1; i <= 5; i++)
            {
                // The Pick cart's boxes are named 11 to 15 (i + 10), so their names do not overlap
                // with RoKo's 1 to 10.
                var platz = new WarenLagerPlatzForFake() { Key = ++latestLagerplatzId, Name = $"{i + 10}" };
                // Each Pick box gets a stock entry for the first article, with an empty charge and
                // DateTime.MinValue. The cart therefore starts out holding goods, unlike RoKo.
                GetOrCreateArtikelAufWarenLagerPlatz(platz, ArtikelList[0], string.Empty, DateTime.MinValue);
                pickwagen.AddBox(platz);
            }
            AddKommissionierwagen(pickwagen);
        }


        private void AddKommissionierwagen(KommissionierwagenForFake kommissionierwagen)
        {
            // The counter is raised before it is assigned, so the first cart gets the previous
            // counter value plus 1. The parameter has the same name as the list field, which is
            // why the list is reached through this.
            latestKommissionierwagenId++;
            kommissionierwagen.Key = latestKommissionierwagenId;
            this.kommissionierwagen.Add(kommissionierwagen);
        }

        private void InitializeInventuren()
        {
            inventuren = new List<InventurForFake>();

            // The three inventories show three states: a fresh one in status Angelegt, one in
            // Bearbeitung with a comment, and one in Bearbeitung that already has a count logged.
            var inventur = new InventurForFake()
            {
                AngelegtAm = new DateTime(2018, 4, 20, 13, 18, 10),
                Status = InventurStatus.Angelegt
            };
            AddPlatzToInventur(inventur, "10.01.01");
            AddPlatzToInventur(inventur, "10.01.02");
            AddPlatzToInventur(inventur, "10.01.03");
            AddPlatzToInventur(inventur, "10.01.04");
            AddPlatzToInventur(inventur, "10.01.05");
            AddPlatzToInventur(inventur, "10.01.06");
            AddInventur(inventur);

            var inventur2 = new InventurForFake()
            {
                AngelegtAm = new DateTime(2018, 4, 21, 13, 18, 10),
                Status = InventurStatus.Bearbeitung,
                Kommentar = "Eingangsbereich"
            };
            AddPlatzToInventur(inventur2, "11.01.01");
            AddPlatzToInventur(inventur2, "11.01.02");
            AddPlatzToInventur(inventur2, "11.01.03");
            AddPlatzToInventur(inventur2, "11.01.04");
            AddPlatzToInventur(inventur2, "11.01.05");
            AddPlatzToInventur(inventur2, "11.01.06");
            AddPlatzToInventur(inventur2, "11.02.01");
            AddPlatzToInventur(inventur2, "11.02.02");
            AddPlatzToInventur(inventur2, "11.02.03");
            AddPlatzToInventur(inventur2, "11.02.04");
            AddInventur(inventur2);

            var inventur3 = new InventurForFake()
            {
                AngelegtAm = new DateTime(2018, 6, 13, 13, 18, 10),
                Status = InventurStatus.Bearbeitung
            };
            AddPlatzToInventur(inventur3, "12.01.01");
            AddPlatzToInventur(inventur3, "12.01.02");
            AddInventur(inventur3);

            // Plaetze[1] is the second place added, "12.01.02". Two Kinder-Jogginghose are
            // recorded as counted there, and that stock entry is written to the inventory log.
            var platz = inventur3.Plaetze[1];
            var artikelStock = GetOrCreateArtikelAufWarenLagerPlatz(
                        platz,
                        artikelList.FirstOrDefault(a => a.Name == "Kinder-Jogginghose, 128"),
                        string.Empty,
                        DateTime.MinValue);
            artikelStock.MengeAktuell = 2;
            inventur3.Log.Add(artikelStock);

            // AddPlatzToInventur raised VerbliebenePlaetze to 2. It is set to 1 here because one
            // of the two places is now flagged as counted.
            inventur3.VerbliebenePlaetze = 1;
            platz.InventurGezaehlt = true;
        }


        private void AddPlatzToInventur(InventurForFake inventur, string platzName)
        {
            // Places are matched by exact name. A name missing from lagerplaetze throws, so the
            // storage places must exist before inventories are built.
            var platz = lagerplaetze.First(l => l.Name.Equals(platzName));
            inventur.Plaetze.Add(platz);
            // Each added place counts as still to be done, so VerbliebenePlaetze ends up equal to
            // the number of places. For inventur2 that is 10.
            inventur.VerbliebenePlaetze++;
        }

        private void AddInventur(InventurForFake inventur)
        {
            // Same pre-increment scheme as the carts: the first inventory gets the previous
            // latestInventurId plus 1.
            latestInventurId++;
            inventur.Key = latestInventurId;
            inventuren.Add(inventur);
        }


        private void InitializePicklistenVorlagen()
        {
            picklistenVorlagen = new List<PicklistenVorlageForFake>();

            // Templates set EinArtikelPickliste and QuickSlot, and every pick list made from them
            // copies these values. The first three also get storage areas, and each of them
            // includes "Zone 0".
            var zone10Parfum = new PicklistenVorlageForFake() { Name = "Zone10-Parfum", EinArtikelPickliste = 1, QuickSlot = 1 };
            AddLagerBereichToVorlage(zone10Parfum, "Zone 0");
            AddLagerBereichToVorlage(zone10Parfum, "Zone 10");
            AddPicklistenVorlage(zone10Parfum);

            var zoneAbisDFitness = new PicklistenVorlageForFake() { Name = "Zone A-D Fitness", EinArtikelPickliste = 1, QuickSlot = 4 };
            AddLagerBereichToVorlage(zoneAbisDFitness, "Zone 0");
            AddLagerBereichToVorlage(zoneAbisDFitness, "Zone A-E");
            AddPicklistenVorlage(zoneAbisDFitness);

            var zone20Fitness = new PicklistenVorlageForFake() { Name = "Zone20 - Fitness", EinArtikelPickliste = 1, QuickSlot = 3 };
            AddLagerBereichToVorlage(zone20Fitness, "Zone 0");
            AddLagerBereichToVorlage(zone20Fitness, "Zone 20");
            AddPicklistenVorlage(zone20Fitness);

            // Boxen and Zone E-G Fitness get no storage areas at all. Boxen is the only template
            // with EinArtikelPickliste set to 0.
            var boxen = new PicklistenVorlageForFake() { Name = "Boxen", EinArtikelPickliste = 0, QuickSlot = 10 };
            AddPicklistenVorlage(boxen);


            var zoneEGFitness = new PicklistenVorlageForFake() { Name = "Zone E-G Fitness", EinArtikelPickliste = 1, QuickSlot = 8 };
            AddPicklistenVorlage(zoneEGFitness);
        }

        private PicklisteForFake PicklisteFromVorlage(string name)
        {
            // The template is matched by its display name. An unknown name throws, and if two
            // templates had the same name the first would win.
            var vorlage = picklistenVorlagen.First(v => v.Name == name);
            // The new list keeps a reference to its template and copies the template's name,
            // EinArtikelPickliste and QuickSlot. It always starts in status Angelegt, whatever the
            // template holds.
            return new PicklisteForFake { Vorlage = vorlage, Status = PicklistenStatus.Angelegt, Name = vorlage.Name,
                EinArtikelPickliste = vorlage.EinArtikelPickliste, QuickSlot = vorlage.QuickSlot };
        }

        private void InitializePicklisten()
        {
            picklisten = new List<PicklisteForFake>();

            var zoneAbisDFitness = PicklisteFromVorlage("Zone A-D Fitness");
            zoneAbisDFitness.Prio = 6;
            zoneAbisDFitness.Zeitstempel = new DateTime(2017, 10, 27, 14, 3, 39);
            // Orders are attached before AddPickliste, so ArtikelMenge and AnzahlAuftrage are
            // already summed when the list is registered.
            AddBestellungToPickliste(zoneAbisDFitness, "AU201003241");
            AddPickliste(zoneAbisDFitness);

            var zone20fitness = PicklisteFromVorlage("Zone20 - Fitness");
            zone20fitness.IsExpress = true;
            zone20fitness.Kommentar = "Give gas!";
            zone20fitness.Zeitstempel = new DateTime(2018, 3, 1, 14, 1, 30);
            AddBestellungToPickliste(zone20fitness, "AU201003242");
            AddPickliste(zone20fitness);

            var boxen = PicklisteFromVorlage("Boxen");
            boxen.Zeitstempel = new DateTime(2018, 1, 1, 12, 00, 30);
            AddBestellungToPickliste(boxen, "AU201003243");
            // This Boxen list is the only one that holds two orders, so its AnzahlAuftrage ends at
            // 2.
            AddBestellungToPickliste(boxen, "AU201003248");
            AddPickliste(boxen);
            // Picking comes after AddPickliste, because PickPickliste identifies the list to
            // PickArtikel by its Key.
            PickPickliste(boxen); // Picken bereits im Hintergrund, damit sie auswählbar ist

            var zoneEGFitness = PicklisteFromVorlage("Zone E-G Fitness");
            zoneEGFitness.Zeitstempel = new DateTime(2018, 2, 2, 14, 10, 59);
            AddBestellungToPickliste(zoneEGFitness, "AU201003244");
            AddPickliste(zoneEGFitness);

            // Boxen is used for three lists. Each call to PicklisteFromVorlage builds a separate
            // list, and they are told apart by Zeitstempel and Kommentar.
            var boxenExtremeMengen = PicklisteFromVorlage("Boxen");
            boxenExtremeMengen.Zeitstempel = new DateTime(2018, 1, 2, 12, 00, 30);
            boxenExtremeMengen.Kommentar = "Extreme Mengen";
            AddBestellungToPickliste(boxenExtremeMengen, "AU201003247");
            AddPickliste(boxenExtremeMengen);
            PickPickliste(boxenExtremeMengen); // Picken bereits im Hintergrund, damit sie auswählbar ist

            var boxenOT = PicklisteFromVorlage("Boxen");
            boxenOT.Zeitstempel = new DateTime(2018, 1, 3, 12, 00, 30);
            boxenOT.Kommentar = "Mit Gebinde";
            AddBestellungToPickliste(boxenOT, "AU201003249"); // Bestellung hat Gebindeartikel
            AddPickliste(boxenOT);
            PickPickliste(boxenOT); // Picken bereits im Hintergrund, damit sie auswählbar ist

            var zoneOT = PicklisteFromVorlage("Zone A-D Fitness");
            zoneOT.Zeitstempel = new DateTime(2018, 3, 3, 12, 00, 30);
            zoneOT.Kommentar = "Mit Gebinde";
            AddBestellungToPickliste(zoneOT, "AU201003250"); // Bestellung hat Gebindeartikel
            AddPickliste(zoneOT);

            var zoneMinusMenge = PicklisteFromVorlage("Zone A-D Fitness");
            zoneMinusMenge.Zeitstempel = new DateTime(2019, 2, 5, 16, 28, 13);
            zoneMinusMenge.Kommentar = "Menge kleiner 1";
            // Quantities below 1 are not filtered anywhere on this path. AddBestellungToPickliste
            // adds each position's Menge to ArtikelMenge exactly as it is.
            AddBestellungToPickliste(zoneMinusMenge, "AU201003253");
            AddPickliste(zoneMinusMenge);
        }




        private void PickPickliste(PicklisteForFake pickliste)
        {
            // PickDatenWithNextPick yields the next open position. The loop ends only when it
            // returns no position, so each PickArtikel call has to move the list forward.
            var pickung = PickDatenWithNextPick(pickliste);
            while (pickung.PicklistenPos != null)
            {
                var pos = pickung.PicklistenPos;
                // The position names a storage place Key and an article Key. The stock entry is
                // fetched from that place's article list, and First throws if either one is
                // missing.
                var art = Lagerplaetze.First(p => p.Key == pos.WarenLagerPlatzKey).Artikel.First(a => a.Key == pos.Artikel?.Key);

                var pickrelevanteInfo = new PickArtikelInfo(pos.Key, art);
                pickrelevanteInfo.Menge = pos.PickMenge;
                // Charge and MHD come from the stock entry, not from the order position. The
                // simulated pick therefore names exactly the batch that is stored on the place.
                pickrelevanteInfo.Charge = art.ChargeNummer;
                pickrelevanteInfo.Mhd = art.Mhd;

                PickArtikel(pickliste.Key, pickrelevanteInfo);

                pickung = PickDatenWithNextPick(pickliste);
            }

            // The status is set only after the loop, so the list becomes Gepickt once no open
            // position is left.
            pickliste.Status = PicklistenStatus.Gepickt;
        }



        private void AddBestellungToPickliste(PicklisteForFake pickliste, string bestellNr)
        {
            // The order is looked up by its number and must already exist in bestellungen.
            // Otherwise First throws.
            var bestellung = bestellungen.First(b => b.BestellNr == bestellNr);
            // If the list has no Kommissionierwagen, platz is null and each position is added
            // without a box. With a cart, a single box is looked up once and used for all
            // positions of the order.
            var platz = pickliste.Kommissionierwagen?.GetBoxForBestellung(bestellung);
            foreach (var pos in bestellung.Positionen)
            {
                AddBestellPositionToPickliste(pickliste, bestellung, pos, platz);
                // ArtikelMenge sums the raw quantities over all positions. An order with positions
                // of 2 and 3 adds 5, while AnzahlAuftrage goes up by exactly 1 per order, however
                // many positions it has.
                pickliste.ArtikelMenge += pos.Menge;
            }
            pickliste.AnzahlAuftrage++;
        }
    }
}
