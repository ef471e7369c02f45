/*
 * Serves stocktakes (Inventur) from the in-memory collections of DataProvider, runs each body
 * through DelayedTask with the caller's cancellation token, and has no server round trip. A
 * stocktake is only visible while its status is at most Gezaehlt. The usual order of calls is
 * StartInventur, optionally SelectLagerPlatz, then SaveArtikelForInventurAndLagerPlatz for each
 * storage place. The save either reports problem articles back or marks the place counted and
 * proposes the next one, and SetInventurGezaehlt finally sets the status. All methods share the
 * Plaetze and Log lists held on each stocktake, and LagerPlatzCheck and GetNextLagerPlatz decide
 * the order in which places may be counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class InventurService : Service, IInventurService
    {
        public InventurService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<Model.Inventur.Inventur>> GetInventuren(CancellationToken cancellationToken)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var result = new List<Model.Inventur.Inventur>();
                // The filter relies on the enum order of InventurStatus, so any status declared
                // after Gezaehlt hides the stocktake from every method here. Each hit is copied
                // before it is returned.
                foreach (var inventur in DataProvider.Inventuren.Where(i => i.Status <= InventurStatus.Gezaehlt))
                    result.Add(Copy(inventur));

                CheckResult(result);
                return result;
            });
        }

        public Task<Model.Inventur.Inventur> GetInventurById(CancellationToken cancellationToken, int inventurId)
        {
            return DelayedTask<Model.Inventur.Inventur>(cancellationToken, () =>
            {
                // Uses the same status filter as the list, so an id that GetInventuren does not
                // show is not found here either.
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);

                CheckResult(inventur);
                return Copy(inventur);
            });
        }

        public Task<InventurDaten> StartInventur(CancellationToken cancellationToken, int inventurId)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);

                CheckResult(inventur);

                // The next place is whichever uncounted place sorts first by name. The response
                // also carries the lookup list of MHD and charge articles, so the client can tell
                // which scanned identifiers need those extra fields.
                var nextPlatz = GetNextLagerPlatz(inventur);

                return new InventurDaten
                {
                    VerbliebenePlaetze = inventur.VerbliebenePlaetze,
                    WarenLagerPlatzKey = nextPlatz.Key,
                    WarenLagerPlatzName = nextPlatz.Name,
                    MhdOrChargeArtikel = GetArtikelSpeicherMitMhdCharges(),
                };
            });
        }

        public Task<InventurDaten> SelectLagerPlatz(CancellationToken cancellationToken, int inventurId, string name)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                CheckResult(inventur);

                // string.Equals is ordinal and case-sensitive, so the typed name must match the
                // place name exactly.
                var desiredPlatz = inventur.Plaetze.FirstOrDefault(p => p.Name.Equals(name));
                if (desiredPlatz == null)
                    throw new DataProviderException("Der eingegebene Lagerplatz wurde für die Inventur nicht gefunden.");

                // Throws unless the place may be counted now, so a place out of order cannot be
                // opened without the right.
                LagerPlatzCheck(inventur, desiredPlatz);

                return new InventurDaten
                {
                    VerbliebenePlaetze = inventur.VerbliebenePlaetze,
                    WarenLagerPlatzKey = desiredPlatz.Key,
                    WarenLagerPlatzName = desiredPlatz.Name,
                    SollMengeAufPlatz = desiredPlatz.MengeAktuell(),
                    GezaehlteArtikelAufPlatz = DataProvider.GetGezaehlteArtikelAufPlatz(inventur, desiredPlatz),
                };
            });
        }

        public Task<InventurDaten> SaveArtikelForInventurAndLagerPlatz(CancellationToken cancellationToken, int inventurId, int platzId, bool done,
            List<ArtikelInventur> artikel)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                CheckResult(inventur);

                var desiredPlatz = inventur.Plaetze.FirstOrDefault(p => p.Key == platzId);
                if (desiredPlatz == null)
                    throw new DataProviderException("Der eingegebene Lagerplatz wurde für die Inventur nicht gefunden.");

                LagerPlatzCheck(inventur, desiredPlatz);
                // Captured before anything changes, so the remaining-places counter further down
                // is only decreased the first time a place is finished.
                var vorhdnerGezaehlt = desiredPlatz.InventurGezaehlt;

                //Alte Einträge für den Platz löschen
                inventur.Log.RemoveAll(a => a.WarenLagerPlatz.Key == desiredPlatz.Key);

                // Collects every submitted article, including the valid ones. The result later
                // keeps only those with an ErrorText.
                var retryArtikel = new List<ArtikelInventur>();
                foreach (var artikelInventur in artikel)
                {
                    Model.Artikel.Artikel dataArtikel;
                    // A non-zero Key means the client already knows the exact article, for example
                    // after choosing from an ambiguous list. Key 0 means only the scanned or typed
                    // text in Name is known, and the lookup goes through
                    // FindArtikelByArtikelSpeicher.
                    if (artikelInventur.Key != 0)
                    {
                        dataArtikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelInventur.Key);
                    }
                    else
                    {
                        var dataArtikelList = DataProvider.FindArtikelByArtikelSpeicher(artikelInventur.Name);

                        if (dataArtikelList.Count > 1)
                        {
                            //Rückmeldung, der Artikelspeicher ist nicht eindeutig
                            artikelInventur.ErrorRessource = "Artikel_ambiguous";
                            artikelInventur.ErrorText = "Artikel nicht eindeutig. Bitte wählen:";
                            // Each candidate carries the counted quantity, MHD and charge over
                            // from the input. After the user picks one, the entry can be sent
                            // again with its Key set and nothing needs re-entering. No log entry
                            // is written for an ambiguous article.
                            artikelInventur.AmbiguousArtikel = dataArtikelList.Select(a =>
                            {
                                var result = new ArtikelInventur();
                                result.AssignValuesFrom(a);
                                result.MengeAktuell = artikelInventur.MengeAktuell;
                                result.Mhd = artikelInventur.Mhd;
                                result.ChargeNummer = artikelInventur.ChargeNummer;
                                return result;
                            }).ToList();
                            retryArtikel.Add(artikelInventur);
                            continue;
                        }

                        dataArtikel = dataArtikelList.FirstOrDefault();
                    }
                    if (dataArtikel == null)
                    {
                        artikelInventur.ErrorRessource = "Artikel_invalid";
                        artikelInventur.ErrorText = "Kein gültiger Artikel";
                    }
                    else
                    {
                        var gezaehlterArtikel = new ArtikelAufWarenLagerPlatzItemForFake();
                        gezaehlterArtikel.AssignValuesFrom(dataArtikel);
                        gezaehlterArtikel.ChargeNummer = artikelInventur.ChargeNummer;
                        gezaehlterArtikel.Mhd = artikelInventur.Mhd;
                        // The counted quantity is in the article's packing unit and is stored in
                        // base units. For example, 3 counted with Faktor 12 is logged as 36.
                        gezaehlterArtikel.MengeAktuell = artikelInventur.MengeAktuell * dataArtikel.Faktor;
                        gezaehlterArtikel.WarenLagerPlatz = desiredPlatz;

                        inventur.Log.Add(gezaehlterArtikel);
                    }

                    retryArtikel.Add(artikelInventur);
                }

                var result = new InventurDaten
                {
                    VerbliebenePlaetze = inventur.VerbliebenePlaetze,
                    WarenLagerPlatzName = desiredPlatz.Name,
                    WarenLagerPlatzKey = desiredPlatz.Key,
                    ErrorArtikel = retryArtikel.Where(a => !string.IsNullOrEmpty(a.ErrorText)).ToList()
                };

                // The place is only closed when the client says it is done and every article
                // resolved. Otherwise the valid articles are still logged, but the place stays
                // open and the counted list is returned for correction.
                if (done && result.ErrorArtikel.Count == 0)
                {
                    desiredPlatz.InventurGezaehlt = true;

                    //Runterzählen, wenn der Platz bisher noch nicht fertig war
                    if (!vorhdnerGezaehlt)
                        result.VerbliebenePlaetze = inventur.VerbliebenePlaetze = Math.Max(0, inventur.VerbliebenePlaetze - 1);

                    // nächsten LagerPlatz ermitteln und im Result zurück geben
                    var nextPlatz = GetNextLagerPlatz(inventur);
                    result.WarenLagerPlatzName = nextPlatz.Name;
                    result.WarenLagerPlatzKey = nextPlatz.Key;
                }
                else
                {
                    result.GezaehlteArtikelAufPlatz = DataProvider.GetGezaehlteArtikelAufPlatz(inventur, desiredPlatz);
                }

                return result;
            });
        }

        public Task<Model.Inventur.Inventur> SetInventurGezaehlt(CancellationToken cancellationToken, int inventurId)
        {
            return DelayedTask<Model.Inventur.Inventur>(cancellationToken, () =>
            {
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                CheckResult(inventur);

                // Repeating the call on a stocktake that is already Gezaehlt leaves it in that
                // status and still finds it, because the filter includes Gezaehlt.
                inventur.Status = InventurStatus.Gezaehlt;
                return inventur;
            });
        }

        /// <summary>
        /// Allows the place the ordering would choose next. Any other place needs the
        /// InventurOhneReihenfolge right, or needs the remaining-places counter to be zero, which
        /// makes the order no longer matter.
        /// </summary>
        private void LagerPlatzCheck(InventurForFake inventur, WarenLagerPlatzForFake desiredPlatz)
        {
            //Nächsten guten Platz auslesen
            var nextPlatz = GetNextLagerPlatz(inventur);

            // Compared by Key, so a place with the same name but a different key does not count as
            // the next one.
            var gutPlatz = desiredPlatz.Key == nextPlatz.Key;

            WarenLagerPlatzForFake belegtPlatz = null;
            if (gutPlatz)
                belegtPlatz = desiredPlatz;
            else
            {
                //Auswahl des Lagerplatz erlaubt?
                var hasRecht = HasRecht(MobileRechtKey.InventurOhneReihenfolge);
                var alleGezaehlt = inventur.VerbliebenePlaetze == 0;
                if (hasRecht || alleGezaehlt)
                    belegtPlatz = desiredPlatz;
            }

            if (belegtPlatz == null)
                throw new DataProviderException("Die Auswahl des eingegebenen Lagerplatzes ist nicht erlaubt. Sie haben nicht die erforderlichen Rechte und es sind noch nicht alle Plätze gezählt.");
        }

        /// <summary>
        /// The caller gets its own copy, as from the server, so its changes stay out of the demo data.
        /// </summary>
        private static Model.Inventur.Inventur Copy(InventurForFake inventur)
        {
            return new Model.Inventur.Inventur
            {
                Key = inventur.Key,
                AngelegtAm = inventur.AngelegtAm,
                Kommentar = inventur.Kommentar,
                Status = inventur.Status,
                VerbliebenePlaetze = inventur.VerbliebenePlaetze
            };
        }

        /// <summary>
        /// OrderBy on a bool puts false first, so uncounted places come before counted ones, each
        /// group sorted by name. For example, with A counted and B and C open, B is returned. Once
        /// all places are counted, the first by name is returned again. An empty Plaetze list gives
        /// null.
        /// </summary>
        private WarenLagerPlatzForFake GetNextLagerPlatz(InventurForFake inventur)
        {
            return inventur.Plaetze.OrderBy(p => p.InventurGezaehlt).ThenBy(p => p.Name).FirstOrDefault();
        }

        private List<ArtikelSpeicherMitMhdCharge> GetArtikelSpeicherMitMhdCharges()
        {
            var resultList = new List<ArtikelSpeicherMitMhdCharge>();
            // Only articles with an MHD or a charge flag are included, and the others are left
            // out.
            foreach (var artikel in DataProvider.ArtikelList.Where(a => a.IsMhdArtikel || a.IsChargeArtikel))
            {
                //Liste mit allen Key und Name Paaren fuer Mhd/Charge-Artikel generieren
                var speicher = new ArtikelSpeicherMitMhdCharge
                {
                    IsChargeArtikel = artikel.IsChargeArtikel,
                    IsMhdArtikel = artikel.IsMhdArtikel,
                    Nummer = artikel.Nummer
                };
                resultList.Add(speicher);

                var name = new ArtikelSpeicherMitMhdCharge
                {
                    IsChargeArtikel = artikel.IsChargeArtikel,
                    IsMhdArtikel = artikel.IsMhdArtikel,
                    Nummer = artikel.Name
                };
                resultList.Add(name);

                var barcode = new ArtikelSpeicherMitMhdCharge
                {
                    IsChargeArtikel = artikel.IsChargeArtikel,
                    IsMhdArtikel = artikel.IsMhdArtikel,
                    Nummer = artikel.Barcode
                };
                resultList.Add(barcode);
            }

            return resultList;
        }
    }
}
