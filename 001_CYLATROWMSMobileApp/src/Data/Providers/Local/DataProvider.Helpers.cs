/*
 * Keeps the in-memory data of this provider: it builds pick list positions from order positions
 * and adds pick lists and templates under keys taken from running counters. A position is only
 * created when a single storage place in `lagerplaetze` holds enough of the article, summed over
 * all its entries for that article. It also writes sorted text dumps of articles, suppliers,
 * orders, supplier orders and filled storage places. It turns storage places into box records and
 * collects every identifier an article can be found by.
 */
using CYLATRO.WMS.MobileApp.Data.Providers;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Adds a position to the pick list only when some storage place can cover the full ordered
        /// quantity. If none can, the method returns and the pick list is left unchanged.
        /// </summary>
        private void AddBestellPositionToPickliste(PicklisteForFake pickliste, BestellungForFake bestellung,
            BestellPosition bestellPosition, WarenLagerPlatzForFake box)
        {
            var artikel = bestellPosition.Artikel;

            // The sum runs over every entry of the same article key on one place, for example
            // separate charges or MHD dates. Entries of 3 and 4 give 7, which covers a quantity of
            // 5 even though neither entry covers it alone.
            var hasOnePlaceWithGreenMenge = lagerplaetze.FirstOrDefault(l =>
                l.Artikel.Where(a => a.Key == artikel.Key).Sum(a => a.MengeAktuell) >= bestellPosition.Menge);
            if (hasOnePlaceWithGreenMenge == null)
                return;

            var position = CreatePicklistenPosition(artikel, bestellPosition.Menge, bestellung, box);
            if (position != null)
            {
                pickliste.Positionen.Add(position);
            }
        }

        /// <summary>
        /// Uses the first place in list order that can cover the quantity and returns null if there
        /// is none. The position counter only moves forward when a place is found, so a failed call
        /// uses up no key.
        /// </summary>
        private PicklistenPositionForFake CreatePicklistenPosition(Artikel artikel, double menge, BestellungForFake bestellung,
            WarenLagerPlatzForFake box)
        {
            var lagerplatz = lagerplaetze.FirstOrDefault(l => l.Artikel.Where(a => a.Key == artikel.Key).Sum(a => a.MengeAktuell) >= menge);
            if (lagerplatz == null)
                return null;

            // The pre-increment gives the new position the counter's previous value plus one. The
            // place's name and key are copied onto the position, so the position keeps pointing at
            // that place.
            var position = new PicklistenPositionForFake()
            {
                Key = ++latestPicklistenPositionId,
                Status = PicklistenPositionStatus.Angelegt,
                PickMenge = menge,
                Artikel = artikel,
                WarenLagerPlatzName = lagerplatz.Name,
                WarenLagerPlatzKey = lagerplatz.Key,
                Bestellung = bestellung,
                AuftragKey = bestellung.Key,
            };
            // The box is optional. Without one, the position's box key and name keep their default
            // values.
            if (box != null)
            {
                position.BoxPlatzKey = box.Key;
                position.BoxPlatzName = box.Name;
            }

            return position;
        }

        /// <summary>
        /// Any key already set on the pick list is overwritten with the next counter value before
        /// it is stored.
        /// </summary>
        private void AddPickliste(PicklisteForFake pickliste)
        {
            pickliste.Key = ++latestPicklisteId;
            picklisten.Add(pickliste);
        }

        private void AddPicklistenVorlage(PicklistenVorlageForFake vorlage)
        {
            vorlage.Key = ++latestPicklistenVorlageId;
            picklistenVorlagen.Add(vorlage);
        }

        #region testing

        /// <summary>
        /// Writes one line per article, sorted by article number.
        /// </summary>
        private string GenerateArtikelLog()
        {
            var result = new StringBuilder();
            foreach (var artikel in ArtikelList.OrderBy(a => a.Nummer))
            {
                var artikelLog = GenerateLogForArtikel(artikel);
                result.AppendLine(artikelLog);
            }

            return result.ToString();
        }

        private string GenerateLogForArtikel(Artikel artikel)
        {
            // Number, name and barcode always come first, followed by the flags that are set, all
            // joined with commas. A charge article with factor 10 gives "number, name, barcode,
            // isCharge, Faktor=10".
            var items = new List<string>() { artikel.Nummer, artikel.Name, artikel.Barcode };
            if (artikel.IsChargeArtikel)
                items.Add("isCharge");
            if (artikel.IsMhdArtikel)
                items.Add($"IsMhdArtikel");
            if (artikel.IsTeilbar)
                items.Add($"IsTeilbar");
            if (artikel.IsSeriennummerverfolgung)
                items.Add($"IsSeriennummerverfolgung");
            // A factor of 1 or less is left out of the line.
            if (artikel.Faktor > 1)
                items.Add($"Faktor={artikel.Faktor}");

            var s = string.Join(", ", items);
            return s;
        }

        /// <summary>
        /// Writes one line per supplier, sorted by company name, using the single-line format
        /// below.
        /// </summary>
        private string GenerateLieferantenLog()
        {
            var result = new StringBuilder();
            foreach (var lieferant in lieferanten.OrderBy(l => l.Firma))
            {
                var artikelLog = GenerateLogForLieferant(lieferant);
                result.AppendLine(artikelLog);
            }

            return result.ToString();
        }

        private string GenerateLogForLieferant(Lieferant lieferant)
        {
            var s =
                $"{lieferant.Firma} {lieferant.LieferantNr} {lieferant.Plz} {lieferant.Ort} {lieferant.Land}";
            return s;
        }

        private string GenerateBestellungenLog()
        {
            var result = new StringBuilder();
            foreach (var bestellung in bestellungen.OrderBy(l => l.BestellNr))
            {
                var artikelLog = GenerateLogForBestellung(bestellung);
                result.AppendLine(artikelLog);
            }

            return result.ToString();
        }

        /// <summary>
        /// Writes a header line with the order number, then one line per position with quantity,
        /// article number and name. The caller's AppendLine then adds a blank line between orders.
        /// </summary>
        private string GenerateLogForBestellung(BestellungForFake bestellung)
        {
            var result = new StringBuilder();
            result.AppendLine($"{bestellung.BestellNr}");
            foreach (var position in bestellung.Positionen)
            {
                var artikelItem = position.Artikel;
                result.AppendLine($"- {position.Menge} x {artikelItem.Nummer} {artikelItem.Name}");
            }

            return result.ToString();
        }

        private string GenerateLieferantenBestellungenLog()
        {
            var result = new StringBuilder();
            foreach (var bestellung in lieferantenBestellungen.OrderBy(l => l.BestellNr))
            {
                var artikelLog = GenerateLogForLieferantenBestellung(bestellung);
                result.AppendLine(artikelLog);
            }

            return result.ToString();
        }

        /// <summary>
        /// The header holds the order number and the supplier, followed by one line per article,
        /// sorted by article number.
        /// </summary>
        private string GenerateLogForLieferantenBestellung(LieferantenBestellungForFake bestellung)
        {
            var result = new StringBuilder();
            result.AppendLine($"{bestellung.BestellNr} {bestellung.Lieferant}");
            foreach (var item in bestellung.Artikel.OrderBy(a => a.Nummer))
            {
                // The open quantity is ordered minus delivered. For 10 ordered and 4 delivered,
                // the line ends in "6 von 10 offen".
                result.AppendLine($"- {item.Nummer} {item.Name}: {item.Menge - item.MengeGeliefert} von {item.Menge} offen");
            }

            return result.ToString();
        }

        private string GenerateLagerPlaetzeLog()
        {
            var result = new StringBuilder();
            // Places that hold no articles are left out of this dump.
            foreach (var lagerplatz in lagerplaetze.Where(l => l.Artikel.Any()).OrderBy(l => l.Name))
            {
                var lagerPlatzLog = GenerateLogForLagerPlatz(lagerplatz);
                result.AppendLine(lagerPlatzLog);
            }

            return result.ToString();
        }

        private string GenerateLogForLagerPlatz(WarenLagerPlatzForFake platz)
        {
            var result = new StringBuilder();
            result.Append($"{platz.Name} {platz.Status}");

            // An empty place stays on a single line, with the name, the status and the suffix
            // "(leer)".
            if (platz.Artikel.Count == 0)
            {
                result.Append(" (leer)");
                return result.ToString();
            }

            result.AppendLine();
            foreach (var item in platz.Artikel.OrderBy(a => a.Nummer))
            {
                // Each line holds the current quantity, article number and name. The MHD or charge
                // number is appended only for articles that track them.
                result.Append($"- {item.MengeAktuell}x {item.Nummer} {item.Name}");
                if (item.IsMhdArtikel)
                    result.Append($"{item.Mhd}");
                if (item.IsChargeArtikel)
                    result.Append($"{item.ChargeNummer}");
                result.AppendLine();
            }

            return result.ToString();
        }

        private ArtikelAufWarenLagerPlatzItemForFake GetArtikelAufWarenLagerPlatz(WarenLagerPlatzForFake lagerplatz, Artikel artikel,
            string? charge, DateTime mhd)
        {
            return lagerplatz.GetArtikel(artikel, charge, mhd);
        }

        /// <summary>
        /// Hands the lookup or creation of the article entry on this place to the place itself,
        /// keyed by article, charge and MHD.
        /// </summary>
        private ArtikelAufWarenLagerPlatzItemForFake GetOrCreateArtikelAufWarenLagerPlatz(WarenLagerPlatzForFake lagerplatz,
            Artikel artikel, string? charge, DateTime mhd)
        {
            return lagerplatz.GetOrCreateArtikel(artikel, charge, mhd);
        }

        #endregion

        /// <summary>
        /// Collects every code the article can be found by, each with its multiplier. The article
        /// number and the barcode are added with factor 1 when they are not empty. A non-empty
        /// number and barcode are both added, even when they are equal.
        /// </summary>
        private List<ArtikelSpeicherMitFaktor> ArtikelSpeicherListFromArtikel(Artikel artikel)
        {
            var result = new List<ArtikelSpeicherMitFaktor>();
            if (!string.IsNullOrEmpty(artikel.Nummer))
            {
                result.Add(new ArtikelSpeicherMitFaktor()
                {
                    Faktor = 1,
                    Nummer = artikel.Nummer,
                });
            }

            if (!string.IsNullOrEmpty(artikel.Barcode))
            {
                result.Add(new ArtikelSpeicherMitFaktor()
                {
                    Faktor = 1,
                    Nummer = artikel.Barcode,
                });
            }

            // Each packaging unit whose single article has this article's key adds its own barcode
            // with its factor. A packaging unit with factor 12 adds its barcode with Faktor 12.
            foreach (var gebinde in gebindeList.Where(g => g.EinzelArtikel.Key == artikel.Key))
            {
                result.Add(new ArtikelSpeicherMitFaktor()
                {
                    Faktor = gebinde.Faktor,
                    Nummer = gebinde.Barcode
                });
            }

            return result;
        }

        /// <summary>
        /// The place's key is kept, and its name becomes the box ID.
        /// </summary>
        private BoxPlatz BoxPlatzFromLagerPlatz(WarenLagerPlatzForFake lagerPlatz)
        {
            return new BoxPlatz()
            {
                Key = lagerPlatz.Key,
                BoxPlatzId = lagerPlatz.Name,
            };
        }

        /// <summary>
        /// Returns null when no box on the given place matches the selector. Otherwise the first
        /// matching box is described.
        /// </summary>
        private BoxPlatzAllInfo? GetBoxAllInfo(WarenLagerPlatzForFake boxPlatz,
            Func<WarenLagerPlatzForFake, bool> selector)
        {
            var box = boxPlatz.Boxen.FirstOrDefault(selector);
            if (box != null)
            {
                // An order whose key matches no entry leaves the order number null rather than
                // failing.
                var bestellung = Bestellungen.FirstOrDefault(b => b.Key == box.BestellungKey);
                // The box fields come from the matched box, and the storage place fields come from
                // the outer place. The timestamp is the local time at the moment of the call, not
                // a stored value.
                return new BoxPlatzAllInfo()
                {
                    Bestellung = bestellung?.BestellNr,
                    BoxPlatzId = box.Name,
                    Info = box.BoxPlatzInfo,
                    IstMengeInBox = box.MengeAktuell(),
                    SollMengeInBox = box.SollMengeInBox,
                    Key = box.Key,
                    Status = box.BoxPlatzStatus,
                    WarenLagerPlatzKey = boxPlatz.Key,
                    WarenlagerPlatz = boxPlatz.Name,
                    Zeitstempel = DateTime.Now,
                };
            }

            return null;
        }
    }
}
