/*
 * Serves warehouse booking, storage-area, warehouse, workflow and condition requests from the
 * in-memory data held by IDataProvider, not from a server. Each public method hands its work and
 * cancellation token to DelayedTask from the Service base class and gets back a Task. Bookings
 * either call DataProvider's Perform/Set methods or change the ForFake lists directly, so every
 * call alters the shared state that later lookups read. Failed Einlagerung and Umlagerung results
 * are raised as ForbiddenContentException, carrying the action result in Content.
 * FreierWareneingang records per-article errors on one path and aborts on DataProviderException.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SammelBuchungActionResult = CYLATRO.WMS.MobileApp.Model.Result.ActionResults.SammelBuchungActionResult;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Booking methods run their work through DelayedTask and return whatever the DataProvider call
    /// or its own list changes produce.
    /// </summary>
    public class WarenBuchungService : Service, IWarenBuchungService
    {
        public WarenBuchungService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<EinlagerungResult> Einlagerung(CancellationToken cancellationToken, int platzId, Model.WarenBuchung.Einlagerung einlagerung)
        {
            return DelayedTask(cancellationToken, () =>
            {
                EinlagerungForFake einlagerungForFake = new EinlagerungForFake
                {
                    WarenLagerPlatzKey = platzId
                };
                einlagerungForFake.AssignValuesFrom(einlagerung);

                SammelBuchungActionResult buchungResult = DataProvider.PerformEinlagerung(einlagerungForFake);

                // Throws only when the booking is unsuccessful and Error is not None; an
                // unsuccessful result with Error None still returns its ReturnObjekt.
                if (!(buchungResult.IsSuccessful || buchungResult.Error == InputErrorCode.None))
                {
                    // LagerplatzNotFound gets a fixed German message; any other error code becomes
                    // the exception message as its enum name.
                    ForbiddenContentException ex = new ForbiddenContentException(buchungResult.Error == InputErrorCode.LagerplatzNotFound ? "Lagerplatz existiert nicht" : $"{buchungResult.Error}")
                    {
                        Content = buchungResult
                    };
                    throw ex;
                }

                EinlagerungResult einlagerungResult = buchungResult.ReturnObjekt;
                return einlagerungResult;
            });
        }

        /// <summary>
        /// Plus-, minus- and condition bookings pass straight through to DataProvider, so any
        /// exception it throws reaches the caller through the task.
        /// </summary>
        public Task<WarenBuchungSuccessfull> Plusbuchung(CancellationToken token, int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            return DelayedTask(token, () => DataProvider.PerformPlusbuchung(lagerPlatzKey, warenBuchung));
        }

        public Task<WarenBuchungSuccessfull> Minusbuchung(CancellationToken token, int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            return DelayedTask(token, () => DataProvider.PerformMinusbuchung(lagerPlatzKey, warenBuchung));
        }

        public Task<WarenBuchungSuccessfull> Artikelzustand(CancellationToken token, int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung)
        {
            return DelayedTask(token, () => DataProvider.SetArtikelzustand(lagerPlatzKey, artikelZustand, warenBuchung));
        }

        /// <summary>
        /// Same flow and error rule as Einlagerung, but it books from the source place to the
        /// target place through PerformUmlagerung.
        /// </summary>
        public Task<EinlagerungResult> Umlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, SammelWarenBuchung sammelWarenBuchung)
        {
            return DelayedTask(cancellationToken, () =>
            {
                SammelBuchungActionResult result = DataProvider.PerformUmlagerung(quellplatzId, zielplatzId, sammelWarenBuchung);

                if (!(result.IsSuccessful || result.Error == InputErrorCode.None))
                {
                    ForbiddenContentException ex = new ForbiddenContentException(result.Error == InputErrorCode.LagerplatzNotFound ? "Lagerplatz existiert nicht" : $"{result.Error}")
                    {
                        Content = result
                    };
                    throw ex;
                }

                EinlagerungResult einlagerungResult = result.ReturnObjekt;
                return einlagerungResult;
            });
        }

        /// <summary>
        /// Moves every article from the source place to the target place; First throws
        /// InvalidOperationException if either key is not in Lagerplaetze.
        /// </summary>
        public Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielplatzId, PlatzWarenBuchung platzWarenBuchung)
        {
            return DelayedTask(cancellationToken, () =>
            {
                WarenLagerPlatzForFake quellplatz = DataProvider.Lagerplaetze.First(l => l.Key == quellplatzId);
                WarenLagerPlatzForFake zielplatz = DataProvider.Lagerplaetze.First(l => l.Key == zielplatzId);

                // The quantity is summed before the move as current minus pick-list quantity per
                // article, for example 10-2 and 5-0 give 13.
                double menge = quellplatz.Artikel.Sum(a => a.MengeAktuell - a.MengeAufPickliste);
                // Add before Clear: clearing first would empty the list that AddRange copies from,
                // and the articles would be lost.
                zielplatz.Artikel.AddRange(quellplatz.Artikel);
                quellplatz.Artikel.Clear();

                PlatzWarenBuchungSuccessfull result = new PlatzWarenBuchungSuccessfull
                {
                    WarenLagerPlatzKey = zielplatzId,
                    Menge = menge
                };
                return result;
            });
        }

        /// <summary>
        /// Only empties the source place and echoes zielLagerId; no list for the target warehouse
        /// is changed here.
        /// </summary>
        public Task<LagerWarenBuchungSuccessfull> PlatzUmlagerung(CancellationToken cancellationToken, int quellplatzId, int zielLagerId,
            LagerWarenBuchung lagerWarenBuchung)
        {
            return DelayedTask(cancellationToken, () =>
            {
                WarenLagerPlatzForFake quellplatz = DataProvider.Lagerplaetze.First(l => l.Key == quellplatzId);

                quellplatz.Artikel.Clear();

                LagerWarenBuchungSuccessfull result = new LagerWarenBuchungSuccessfull
                {
                    WarenLagerKey = zielLagerId
                };
                return result;
            });
        }

        /// <summary>
        /// Two paths: with a supplier the whole list goes through one Einlagerung tied to a
        /// supplier order, and without one each article is plus-booked on its own.
        /// </summary>
        public Task<FreierWareneingangResult> FreierWareneingang(CancellationToken cancellationToken, int platzId, Model.WarenBuchung.Einlagerung einlagerung)
        {
            return DelayedTask(cancellationToken, () =>
            {
                FreierWareneingangResult result = new FreierWareneingangResult();

                if (einlagerung.LieferantKey != 0)
                {
                    LieferantenBestellungForFake lieferantenBestellung;

                    // Key 0 means no order was chosen, so a new order is created for the supplier
                    // and added to DataProvider before articles are attached.
                    if (einlagerung.LieferantenBestellungKey == 0)
                    {
                        Lieferant lieferant = DataProvider.Lieferanten.First(l => l.Key == einlagerung.LieferantKey);
                        DateTime erstellt = DateTime.Now;
                        lieferantenBestellung = new LieferantenBestellungForFake
                        {
                            BestellNr = $"BE{erstellt:yyyyMMddHHmmss}",
                            Erstellt = erstellt,
                            Lieferdatum = erstellt,
                            LieferantenKey = lieferant.Key,
                            Lieferant = lieferant.Firma
                        };
                        DataProvider.AddLieferantenBestellung(lieferantenBestellung);
                    }
                    else
                    {
                        lieferantenBestellung = DataProvider.LieferantenBestellungen.First(b => b.Key == einlagerung.LieferantenBestellungKey);
                    }

                    // Key and number are set before the booking, so they reflect the order even if
                    // the AssignValuesFrom below overwrites other fields.
                    result.LieferantenBestellungKey = lieferantenBestellung.Key;
                    result.LieferantenBestellungNr = lieferantenBestellung.BestellNr;

                    // Each entered article is copied from ArtikelList with the entered quantity as
                    // both ordered and delivered; First throws for an unknown article key.
                    lieferantenBestellung.Artikel.AddRange(einlagerung.Artikel.Select(artikelInfo =>
                      {
                          ArtikelForFake bestellterArtikel = DataProvider.ArtikelList.First(a => a.Key == artikelInfo.Key);
                          ArtikelFromBestellung bestellArtikel = new ArtikelFromBestellung();
                          bestellArtikel.AssignValuesFrom(bestellterArtikel);
                          bestellArtikel.Menge = artikelInfo.Menge;
                          bestellArtikel.MengeGeliefert = artikelInfo.Menge;
                          return bestellArtikel;
                      }));

                    EinlagerungForFake einlagerungForFake = new EinlagerungForFake();
                    einlagerungForFake.AssignValuesFrom(einlagerung);
                    einlagerungForFake.WarenLagerPlatzKey = platzId;
                    einlagerungForFake.LieferantenBestellungKey = lieferantenBestellung.Key;

                    SammelBuchungActionResult buchungResult = DataProvider.PerformEinlagerung(einlagerungForFake);

                    // The combined result's fields are filled from the booking's ReturnObjekt.
                    result.AssignValuesFrom(buchungResult.ReturnObjekt);
                }
                else
                {
                    // Lists and total start empty here so a call with no articles still returns a
                    // usable result.
                    result.ErfolgreichGebucht = new List<EinlagerungSuccesfull>();
                    result.FehlerBeiArtikelEingabe = new List<ArtikelError>();
                    result.ErfolgreichGebuchteMenge = 0;

                    // Holds the last successful booking; failed bookings throw before the
                    // assignment, so it never points at a failed one.
                    WarenBuchungSuccessfull letzteBuchung = null;
                    for (int index = 0; index < einlagerung.Artikel.Count; index++)
                    {
                        WarenBuchungArtikelInfoEinlagerung artikel = einlagerung.Artikel[index];
                        SingleWarenBuchung sigleEinlagerung = new SingleWarenBuchung
                        {
                            ArtikelInfo = artikel,
                            Kommentar = einlagerung.Kommentar
                        };
                        // ForbiddenContentException is treated as a per-article error and the loop
                        // goes on; DataProviderException stops the whole call.
                        try
                        {
                            letzteBuchung = DataProvider.PerformPlusbuchung(platzId, sigleEinlagerung);

                            ArtikelWarehoused heute = DataProvider.HeuteEingelagert.FirstOrDefault(a => a.Key == artikel.Key);
                            // The total adds the entered quantity, while HeuteEingelagert below
                            // adds the MengeAktuell returned by the booking.
                            result.ErfolgreichGebuchteMenge += artikel.Menge;

                            // First booking of this article in HeuteEingelagert creates an entry;
                            // later ones add to it, for example an entry at 5 plus a booking with
                            // MengeAktuell 8 becomes 13.
                            if (heute == null)
                            {
                                heute = new ArtikelWarehoused();
                                heute.AssignValuesFrom(DataProvider.ArtikelList.First(a => a.Key == artikel.Key));
                                heute.LagerPlatzName = letzteBuchung.WarenLagerPlatzName;
                                heute.MengeAktuell = letzteBuchung.MengeAktuell;
                                heute.MengeGesammt = letzteBuchung.MengeAktuell;
                                DataProvider.HeuteEingelagert.Add(heute);
                            }
                            else
                            {
                                heute.MengeAktuell += letzteBuchung.MengeAktuell;
                                heute.MengeGesammt += letzteBuchung.MengeAktuell;
                            }
                        }
                        catch (ForbiddenContentException ex)
                        {
                            // ListIndex is the article's position in einlagerung.Artikel, so the
                            // caller can match the error to its input row.
                            result.FehlerBeiArtikelEingabe.Add(new ArtikelError
                            {
                                ErrorText = ex.Message,
                                ListIndex = index
                            });
                        }
                        catch (DataProviderException ex)
                        {
                            // The partial result so far, including earlier successful bookings and
                            // errors, is passed as Content of the new exception.
                            ForbiddenContentException forbiddenContentException = new ForbiddenContentException(ex.Message)
                            {
                                Content = result
                            };
                            throw forbiddenContentException;
                        }
                    }

                    // With no articles, or when all failed, the place key is 0 and the name null.
                    result.WarenLagerPlatzKey = letzteBuchung?.WarenLagerPlatzKey ?? 0;
                    result.WarenLagerPlatzName = letzteBuchung?.WarenLagerPlatzName;
                }

                return result;
            });
        }
    }

    public class WarenLagerBereichService : Service, IWarenLagerBereichService
    {
        public WarenLagerBereichService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<WarenLagerBereich>> GetAllLagerBereiche(CancellationToken cancellationToken)
        {
            // The typed Select turns each WarenLagerBereichForFake into a WarenLagerBereich, and
            // ToList builds a new list for the caller.
            return DelayedTask(cancellationToken, () => DataProvider.WarenLagerBereiche.Select<WarenLagerBereichForFake, WarenLagerBereich>(b => b).ToList());
        }
    }

    public class WarenLagerService : Service, IWarenLagerService
    {
        public WarenLagerService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<ClientWarenLagerOptions> GetOptionen(CancellationToken cancellationToken)
        {
            // The method group resolves to the parameterless GetOptionen below.
            return DelayedTask(cancellationToken, GetOptionen);
        }

        public Task<List<Model.WarenLager.UmlagerungsWarenLager>> GetAllWarenLager(CancellationToken cancellationToken)
        {
            return DelayedTask(cancellationToken, () => DataProvider.WarenLager);
        }

        public ClientWarenLagerOptions GetOptionen()
        {
            // Options come from the user looked up by the current user name.
            return DataProvider.GetUser(CurrentUserName()).Options;
        }
    }

    public class WorkflowService : Service, IWorkflowService
    {
        public WorkflowService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<Model.DispatcherEventInfo>> GetAllManuellEvents(CancellationToken cancellationToken,
            WorkflowObjectId[] workflowObjectKeys)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // Skips Default and Packstueck and builds one event per remaining key, all with Id
                // 1; keys [Default, K] give one event named "K_Ereignis_manuell", and repeated
                // keys give repeated events.
                List<Model.DispatcherEventInfo> result = workflowObjectKeys
                    .Where(s => s != WorkflowObjectId.Default && s != WorkflowObjectId.Packstueck)
                    .Select(workflowObjectKey => new Model.DispatcherEventInfo
                    {
                        DisplayName = $"{workflowObjectKey.ToString()}_Ereignis_manuell",
                        ObjectId = workflowObjectKey,
                        Id = 1
                    })
                    .ToList();

                CheckResult(result);

                return result;
            });
        }

        public Task ExecuteManuellEvent(CancellationToken cancellationToken, WorkflowObjectId workflowObjectKey,
            WorkflowEventKey eventKey)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // Only event Id 1 with a trigger id above 0 is accepted, matching the Id that
                // GetAllManuellEvents hands out.
                bool result = eventKey.WorkflowEventId == 1 && eventKey.WorkflowTriggerId > 0;
                if (result == false)
                {
                    // The rejected case is passed to CheckResult as null.
                    CheckResult(null);
                }

                return result;
            });
        }
    }

    public class ZustandService : Service, IZustandService
    {
        public ZustandService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<Model.Zustand.Zustand>> FindZustandByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            // Returns DataProvider.ZutandList no matter which artikelId is passed.
            return DelayedTask(cancellationToken, () => DataProvider.ZutandList);
        }
    }
}
