/*
 * Serves pick-list operations for the mobile app from the collections held by DataProvider,
 * running each method's work inside DelayedTask with the caller's token. Lookups find a
 * PicklisteForFake by key, order number or pick cart, and DataProvider.PickDatenWithNextPick
 * builds the returned PickDaten with the next position to pick. Actions such as PickArtikel and
 * BoxenTauschen change the shared lists in place and then go through GetDatenWithNextPick. That
 * helper marks a list Gepickt once no position is left, and turns a reason text into a
 * ForbiddenContentException that carries the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Data.Providers;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	public class PicklisteService : Service, IPicklisteService
	{
		public PicklisteService(
			IDataProvider dataProvider,
			ISettingsData settingsData,
			ILocalizationProvider localizationProvider)
			: base(dataProvider, settingsData, localizationProvider)
		{
		}

		public Task<PickDaten> StartSammelkommmissionierung(CancellationToken cancellationToken, string idOrNumber)
		{
			return DelayedTask(cancellationToken, () =>
			{
				// Matches the key's string form, so "42" finds key 42 but "042" does not, or the
				// number of an order on an open list.
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key.ToString().Equals(idOrNumber)
					|| p.Status < PicklistenStatus.Gepickt && p.Positionen.Any(pos => pos.Bestellung.BestellNr == idOrNumber));
				CheckResult(pickliste);

				return DataProvider.PickDatenWithNextPick(pickliste);
			});
		}

		public Task<PickDaten> StartRollendeKommissionierung(CancellationToken cancellationToken,
			int kommissionierwagenId)
		{
			return DelayedTask(cancellationToken, () =>
			{
			   // Only a list that is still open counts, so a cart whose lists are all Gepickt
			   // falls through to the repacking check below.
			   PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p =>
				    p.Kommissionierwagen != null && p.Kommissionierwagen.Key == kommissionierwagenId &&
				    p.Status < PicklistenStatus.Gepickt);

               if (pickliste == null)
			   {
				   // First throws if no cart has this id, whereas a missing pick list is left to
				   // CheckResult.
				   KommissionierwagenForFake kommissionierwagen = DataProvider.Kommissionierwagen.First(k => k.Key == kommissionierwagenId);

				   // When the cart has no open list, occupied boxes and the option set, the first
				   // repacking entry is returned instead of pick data, and no pick list is
				   // involved.
				   if (kommissionierwagen.BelegteBoxen > 0 && GetOptions().IstVersandboxenProzessmitRoKoAktiv)
				   {
					   List<BoxPlatzUmlagern> boxUmlagern = DataProvider.GetBoxUmpackenListe(kommissionierwagen);

					   if (boxUmlagern.Any() && boxUmlagern[0] != null)
					   {
						   return new PickDaten
						   {
								BoxenUmpacken = boxUmlagern[0]
						   };
					   }
				   }
			   }

				CheckResult(pickliste);

				return DataProvider.PickDatenWithNextPick(pickliste);
			});
		}

		public Task<BoxenFuellenDaten> StartBoxenFuellen(CancellationToken cancellationToken, string idOrNumber)
		{
			return DelayedTask(cancellationToken, () =>
			{
				// Only the key string is matched here, not order numbers, and only lists that
				// IsBoxenFuellenPickliste accepts.
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key.ToString().Equals(idOrNumber) && IsBoxenFuellenPickliste(p));
				CheckResult(pickliste);

				return DataProvider.GetBoxenFuellenDaten(pickliste);
			});
		}

		public Task<BoxenFuellenDaten> FuelleBox(CancellationToken cancellationToken, int picklistenId,
			BoxenFuellenArtikelInfo artikelInfo)
		{
			return DelayedTask(cancellationToken, () =>
			{
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
				CheckResult(pickliste);

				// Filling changes the list in place, so the data built next reflects the box just
				// filled.
				DataProvider.FuelleBox(pickliste, artikelInfo);

				return DataProvider.GetBoxenFuellenDaten(pickliste);
			});
		}

		public Task<PickDaten> PickArtikel(
			CancellationToken cancellationToken,
			int picklistenId,
			PickArtikelInfo artikelInfo)
		{
			return DelayedTask(cancellationToken, () =>
			{
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
				CheckResult(pickliste);
				
				// The position is chosen by article number among positions still Angelegt, so a
				// second scan of the same article goes to the next open position.
				PicklistenPositionForFake position = pickliste.Positionen.FirstOrDefault(pos =>
					pos.Status == PicklistenPositionStatus.Angelegt && pos.Artikel.Nummer == artikelInfo.Artikel);
				if (position == null)
				{
					throw new DataProviderException("Keine offene Position gefunden!");
				}

				BoxenTauschenActionResult result = null;
				// With a quantity of 0 nothing is swapped or booked, but the shortfall handling
				// below still runs.
				if (artikelInfo.Menge > 0)
				{
					// When the scanned box differs from the position's box and direct swapping is
					// enabled, the swap happens before the booking, so a failed swap throws before
					// any quantity is booked.
					if (artikelInfo.BoxPlatzKey != position.BoxPlatzKey && GetOptions().IstPickenMobileBoxenDirektTauschen)
					{
						result = DataProvider.BoxenTauschen(artikelInfo.BoxPlatzKey, position.BoxPlatzKey);
						if (result.Error != InputErrorCode.None)
						{
							throw new DataProviderException($"Fehler beim Boxen tauschen: {result.Error}");
						}
					}

					DataProvider.PickArtikel(picklistenId, artikelInfo);
				}

				// Fehlmengen handling is checked before Mindermengen handling, so if both are set
				// the Fehlmengen branch wins. Each branch that passes a text ends in a
				// ForbiddenContentException from GetDatenWithNextPick.
				if (artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservieren)
				{
					return GetDatenWithNextPick(pickliste, result?.ReturnObjekt, "Es konnten nicht alle Artikel neu reserviert werden");
				}

				if (artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NichtReservieren)
				{
					return GetDatenWithNextPick(pickliste, result?.ReturnObjekt, "Die Positionen konnten nicht gelöscht werden");
				}

				if (artikelInfo.MindermengenHandling == PickArtikelMindermengenHandling.Ausbuchen)
				{
					return GetDatenWithNextPick(pickliste, result?.ReturnObjekt, "Die Artikel konnten nicht ausgebucht werden");
				}

				if (artikelInfo.MindermengenHandling == PickArtikelMindermengenHandling.Ueberspringen)
				{
					// Skipping raises the Prio of the position named by PicklistePosKey by 10, for
					// example from 3 to 13. First throws if no position has that key.
					pickliste.Positionen.First(p => p.Key == artikelInfo.PicklistePosKey).Prio += 10;
				}

				PickDaten pickDaten = GetDatenWithNextPick(pickliste, result?.ReturnObjekt);
				// At this point GetDatenWithNextPick has already marked a finished list Gepickt. A
				// finished list on a cart with occupied boxes then also carries the first
				// repacking entry, when the option is active.
				if (pickDaten.PicklistenPos == null 
				    && pickliste.Kommissionierwagen != null && pickliste.Kommissionierwagen.BelegteBoxen > 0
				    && GetOptions().IstVersandboxenProzessmitRoKoAktiv)
				{
					List<BoxPlatzUmlagern> boxUmlagern = DataProvider.GetBoxUmpackenListe(pickliste.Kommissionierwagen);

					if (boxUmlagern.Any())
					{
						pickDaten.BoxenUmpacken = boxUmlagern[0];
					}
				}

				return pickDaten;
			});
		}

		public Task<List<Pickliste>> GetPicklistenStatusOffen(CancellationToken cancellationToken)
		{
			return DelayedTask(cancellationToken, () =>
			{
				List<Pickliste> result = new List<Pickliste>();

				foreach (PicklisteForFake pickliste in DataProvider.Picklisten)
				{
					// The check relies on the enum order: every status ordered before Gepickt
					// counts as open.
					if (pickliste.Status < PicklistenStatus.Gepickt)
					{
						result.Add(pickliste);
					}
				}

				CheckResult(result);
				return result;
			});
		}

		public Task<List<Pickliste>> GetPicklistenStatusBoxenFertig(CancellationToken cancellationToken)
		{
			return DelayedTask(cancellationToken, () =>
			{
				List<Pickliste> result = new List<Pickliste>();

				foreach (PicklisteForFake pickliste in DataProvider.Picklisten)
				{
					if (IsBoxenFuellenPickliste(pickliste))
					{
						result.Add(pickliste);
					}
				}

				CheckResult(result);
				return result;
			});
		}

		public Task<List<PicklistenVorlage>> GetPicklistenVorlagen(CancellationToken cancellationToken,
			bool rollendeKommissionierung = false, string bestellNumber = null)
		{
			return DelayedTask(cancellationToken, () =>
			{
				// Rolling picking takes templates with EinArtikelPickliste 0, and every other call
				// takes templates with EinArtikelPickliste 1.
				int einArtikel = rollendeKommissionierung ? 0 : 1;
				// With an order number only templates whose areas hold every position of that order
				// on one place are taken, and they carry the order; an unknown number takes none.
				BestellungForFake bestellung = DataProvider.Bestellungen.FirstOrDefault(b => b.BestellNr == bestellNumber);

				List<PicklistenVorlage> list = new List<PicklistenVorlage>();
				foreach (PicklistenVorlageForFake vorlage in DataProvider.PicklistenVorlagen.OrderBy(v => v.QuickSlot))
				{
					// Example: an order position of article 7 with quantity 5 is covered by a
					// place holding two entries of article 7 with MengeAktuell 3 and 2, since 3 +
					// 2 >= 5.
					if (vorlage.EinArtikelPickliste == einArtikel && (bestellNumber == null || bestellung != null
						&& bestellung.Positionen.All(pos => vorlage.LagerBereiche.Any(b => b.LagerPlaetze.Any(l =>
							l.Artikel.Where(a => a.Key == pos.Artikel.Key).Sum(a => a.MengeAktuell) >= pos.Menge)))))
					{
						// This sets AuftragKey on the template object itself, so it is 0 when no
						// order was found.
						vorlage.AuftragKey = bestellung?.Key ?? 0;
						list.Add(vorlage);
					}
				}

				CheckResult(list);
				return list;
			});
		}

		public Task<PicklistenVorlage> GetPicklistenVorlagenAnzahl(CancellationToken cancellationToken,
			int picklistenVorlageId)
		{
			return DelayedTask(cancellationToken, () => DataProvider.GetPicklistenVorlagenAnzahl(picklistenVorlageId));
		}

		public Task<PickDaten> CreatePickliste(CancellationToken cancellationToken, int picklistenVorlageId, int auftrag = 0)
		{
			return DelayedTask(cancellationToken, () =>
			{
				// A 0 is passed in the cart slot that CreateRollendeKommissionierungPickliste
				// fills with a cart id.
				PicklisteForFake pickliste = DataProvider.CreatePickliste(picklistenVorlageId, 0, auftrag);
				CheckResult(pickliste);

				return DataProvider.PickDatenWithNextPick(pickliste);
			});
		}

		public Task<PickDaten> CreateRollendeKommissionierungPickliste(
			CancellationToken cancellationToken,
			int picklistenVorlageId,
			int kommissionierwagenId)
		{
			return DelayedTask(cancellationToken, () =>
			{
				PicklisteForFake pickliste = DataProvider.CreatePickliste(picklistenVorlageId, kommissionierwagenId);
				CheckResult(pickliste);
				CheckResult(pickliste.Kommissionierwagen);

				PickDaten pickDaten = DataProvider.PickDatenWithNextPick(pickliste);
				// The order count is copied from the list onto the pick data, which
				// PickDatenWithNextPick does not fill here.
				pickDaten.AnzahlBestellungen = pickliste.AnzahlAuftrage;
				
				CheckResult(pickDaten);
				return pickDaten;
			});
		}

		public Task<PickDetails> GetPickDetails(CancellationToken cancellationToken, int picklisteId, int artikelId,
			int platzId)
		{
			return DelayedTask(cancellationToken, () =>
			{
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklisteId);
				CheckResult(pickliste);

				// The details come from the article alone. First throws if artikelId matches no
				// article.
				ArtikelForFake artikel = DataProvider.ArtikelList.First(a => a.Key == artikelId);

				List<ArtikelDetail> details = DataProvider.GetArtikelDetails(artikel);

				return new PickDetails
				{
					ArtikelDetails = details
				};
			});
		}

		public Task<PickDaten> BoxenTauschen(CancellationToken cancellationToken,
			int picklistenId, int firstBoxId, int secondBoxId)
		{
			return DelayedTask(cancellationToken, () =>
			{
				PicklisteForFake pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
				CheckResult(pickliste);

				// Unlike in PickArtikel, this swap does not depend on the direct-swap option. A
				// list with no positions left is still marked Gepickt by GetDatenWithNextPick.
				BoxenTauschenActionResult result = DataProvider.BoxenTauschen(firstBoxId, secondBoxId);
				if (result.Error != InputErrorCode.None)
				{
					throw new DataProviderException($"Fehler beim Boxen tauschen: {result.Error}");
				}

				return GetDatenWithNextPick(pickliste, result.ReturnObjekt);
			});
		}

		public Task<PickDaten> BoxenUmpacken(
			CancellationToken cancellationToken,
			int kommissionierwagenId,
			int sourceBoxId,
			int targetBoxId)
		{
			return DelayedTask(cancellationToken, () =>
			{
				DataProvider.BoxenUmpacken(sourceBoxId, targetBoxId, out InputErrorCode error);
				if (error != InputErrorCode.None)
				{
					throw new DataProviderException($"Fehler beim Boxen umpacken: {error}");
				}

				KommissionierwagenForFake kommissionierwagen = DataProvider.Kommissionierwagen.First(k => k.Key == kommissionierwagenId);
				// Box values are refreshed before the repacking list is read, so the move just
				// made is reflected in it.
				kommissionierwagen.UpdateBoxValues();
				List<BoxPlatzUmlagern> boxUmlagern = DataProvider.GetBoxUmpackenListe(kommissionierwagen);
				PickDaten daten = new PickDaten();
			    // With nothing left to repack, an empty PickDaten is returned.
			    if (boxUmlagern.Any())
			    {
				    daten.BoxenUmpacken = boxUmlagern[0];
			    }

				return daten;
			});
		}

		public Task<bool> DeleteWms2Light(CancellationToken cancellationToken, int picklisteId)
		{
			return DelayedTask(cancellationToken, () => true);
		}

		/// <summary>
		/// Only fully picked lists with EinArtikelPickliste 0 that went onto the default pickwagen,
		/// not onto a pick cart, have boxes to finish.
		/// </summary>
		private static bool IsBoxenFuellenPickliste(PicklisteForFake pickliste)
		{
			return pickliste.Status == PicklistenStatus.Gepickt && pickliste.EinArtikelPickliste == 0 && pickliste.Kommissionierwagen == null;
		}

		private PickDaten GetDatenWithNextPick(PicklisteForFake pickliste,
			BoxenTauschenResult boxenTauschenResult,
			string forbiddenDescription = null)
		{
			// The status is set before any exception is thrown, so the exception paths in
			// PickArtikel still close a finished list.
			PickDaten result = DataProvider.PickDatenWithNextPick(pickliste);
			result.BoxenTauschenResult = boxenTauschenResult;

			if (result.PicklistenPos == null)
			{
				pickliste.Status = PicklistenStatus.Gepickt;
			}

			if (forbiddenDescription != null)
			{
				// The built data travels in Content, so the caller receives both the reason text
				// and the current pick state.
				throw new ForbiddenContentException(forbiddenDescription)
				{
					Content = result
				};
			}

			return result;
		}
	}
}
