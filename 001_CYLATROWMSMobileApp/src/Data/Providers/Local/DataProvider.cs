/*
 * An in-memory data provider that keeps lists of articles, bins, orders, pick lists, pick carts,
 * inventories and users, filled by InitializeData in the constructor. Its public properties hand
 * out those lists, so callers and methods share and change one state. For picking, CreatePickliste
 * builds a list from a template, and PickDatenWithNextPick picks the next open position and its
 * batch/MHD choices. PickArtikel then removes stock from the bin and puts a copy into a box or the
 * default pick cart, and GetBoxenFuellenDaten pairs positions with those cart rows.
 * PerformMinusbuchung books stock off a bin outside a pick list.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Logging;
	using Model;
	using Model.Artikel;
	using Model.Bestellung;
	using Model.BoxPlatz;
	using Model.Image;
	using Model.Inventur;
	using Model.WarenBuchung;
	using Model.WarenLager;
	using Model.WarenLagerBereich;
	using Model.WarenLagerPlatz;
	using Model.Picklisten;
	using Model.Zustand;
	using Newtonsoft.Json;
	using Providers.Server;
	using Utils;
	using Model.Lieferant;
    using Model.Benutzer;

    public partial class DataProvider : IDataProvider
	{
		#region Fields

		private readonly ILogger logger;

		private List<ArtikelForFake> artikelList;

		private List<GebindeForFake> gebindeList;
        
		private List<Lieferant> lieferanten;

		private bool isDataInitialized;

		private List<LieferantenBestellungForFake> lieferantenBestellungen;

		private List<BestellungForFake> bestellungen;

		private List<Image> images;

		private List<WarenLagerPlatzForFake> lagerplaetze;

		private List<WarenLagerBereichForFake> lagerBereiche;

		private List<EinlagerungForFake> einlagerungen;

		private int latestArtikelId;

		private int latestLieferantId;

		private int latestLieferantenBestellungId;

		private int latestBestellungId;

		private List<PicklisteForFake> picklisten;

		private List<PicklistenVorlageForFake> picklistenVorlagen;

		private List<KommissionierwagenForFake> kommissionierwagen;

		private int latestPicklisteId;

		private int latestPicklistenVorlageId;

		private int latestPicklistenPositionId;

		private int latestBestellPositionId;

		private int latestLagerBereichId;

		private int latestLagerplatzId;

		private int latestKommissionierwagenId;

		private int latestInventurId;

		private List<InventurForFake> inventuren;

		/// <summary>
		/// Receives the picked rows when PickArtikel gets no box key; each row is tagged with its
		/// order key so GetBoxenFuellenDaten can match it to a position.
		/// </summary>
		private WarenLagerPlatzForFake defaultPickwagen;

		/// <summary>
		/// Holds the boxes that GetBox looks up by key and GetBoxForBestellung looks up by order.
		/// </summary>
		private WarenLagerPlatzForFake defaultBoxenPlatz;

		private List<BenutzerForFake> users;

		private List<Zustand> zutandList;

        private List<WarenLagerBereichForFake> warenLagerBereiche;

        private int latestWarenLagerBereichId;

        private List<UmlagerungsWarenLager> warenLager;

        private int latestWarenLagerId;

        #endregion

        #region Constructors and Destructors

        public DataProvider(ILogger logger)
		{
			// A null logger fails here, before any data is built.
			this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
			this.ResponseDelayInMs = 200;
			// HeuteEingelagert is assigned after this call, so it is still null while
			// InitializeData runs.
			this.InitializeData();
			this.HeuteEingelagert = new List<ArtikelWarehoused>();
		}

		#endregion

		#region Public properties

		public int ResponseDelayInMs { get; set; }

        /// <summary>
        /// These getters return the field's list itself, not a copy, so adding or removing through
        /// them changes the provider's data.
        /// </summary>
        public List<BenutzerForFake> Users
        {
            get { return users; }
        }

        public List<ArtikelForFake> ArtikelList
		{
			get { return this.artikelList; }
		}
        
		public List<Lieferant> Lieferanten
		{
			get { return this.lieferanten; }
		}

		public List<LieferantenBestellungForFake> LieferantenBestellungen
		{
			get { return this.lieferantenBestellungen; }
		}

		public List<BestellungForFake> Bestellungen
		{
			get { return this.bestellungen; }
		}

		public List<Image> Images
		{
			get { return this.images; }
		}

		public List<WarenLagerPlatzForFake> Lagerplaetze
		{
			get { return this.lagerplaetze; }
		}

		public List<EinlagerungForFake> Einlagerungen
		{
			get { return this.einlagerungen; }
		}

		public List<PicklisteForFake> Picklisten
		{
			get { return this.picklisten; }
		}

		public List<PicklistenVorlageForFake> PicklistenVorlagen
		{
			get { return this.picklistenVorlagen; }
		}

		public List<KommissionierwagenForFake> Kommissionierwagen
		{
			get { return this.kommissionierwagen; }
		}

        public List<WarenLagerBereichForFake> WarenLagerBereiche
        {
            get { return this.warenLagerBereiche; }
        }
        
        public List<UmlagerungsWarenLager> WarenLager
        {
            get { return this.warenLager; }
        }

		public List<InventurForFake> Inventuren
		{
			get { return this.inventuren; }
		}

		public List<Zustand> ZutandList
		{
			get { return zutandList; }
		}

		public List<ArtikelWarehoused> HeuteEingelagert { get; }

		#endregion

		#region Public methods and operators
        
		/// <summary>
		/// Assumes the bin and the article exist, since First throws otherwise. The row is the
		/// one with the booking's batch and best-before date, as in PickArtikel. The returned
		/// MengeAktuell is read after the removal.
		/// </summary>
		public WarenBuchungSuccessfull PerformMinusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung)
		{
			WarenLagerPlatzForFake lagerPlatz = this.lagerplaetze.First(l => l.Key.Equals(lagerPlatzKey));
			var artikelInfo = warenBuchung.ArtikelInfo;
			ArtikelAufWarenLagerPlatzItemForFake artikel = this.GetArtikelAufWarenLagerPlatz(lagerPlatz, this.artikelList.First(a => a.Key.Equals(artikelInfo.Key)), artikelInfo.Charge, artikelInfo.Mhd);
			lagerPlatz.RemoveArtikel(artikel, artikelInfo.Menge, true);
			return new WarenBuchungSuccessfull
			{
				WarenLagerPlatzKey = lagerPlatz.Key,
				WarenLagerPlatzName = lagerPlatz.Name,
				ArtikelKey = artikel.Key,
				ArtikelNummer = artikel.Nummer,
				IsTeilbar = artikel.IsTeilbar,
				MengeAktuell = artikel.MengeAktuell
			};
		}

		/// <summary>
		/// Finds the list, its open position for the article number, the bin and the stock row on
		/// it. It then removes the stock, updates the position, stores a copy of the picked row and
		/// returns the amount actually removed. A missing list, position, bin or row throws
		/// DataProviderException.
		/// </summary>
		public double PickArtikel(int picklistenId, PickArtikelInfo artikelInfo)
		{
			var pickliste = this.picklisten.FirstOrDefault(p => p.Key == picklistenId);
			if (pickliste == null)
			{
				throw new DataProviderException("Pickliste nicht gefunden!");
			}

			// Only the first position with status Angelegt and a matching number is taken, so
			// several open positions of one article are picked in list order.
			var position = pickliste.Positionen.FirstOrDefault(
				pos =>
					pos.Status == PicklistenPositionStatus.Angelegt && pos.Artikel.Nummer == artikelInfo.Artikel);
			if (position == null)
			{
				throw new DataProviderException("Keine offene Position gefunden!");
			}

			var lagerPlatz = this.lagerplaetze.FirstOrDefault(l => l.Key == position.WarenLagerPlatzKey);
			if (lagerPlatz == null)
			{
				throw new DataProviderException("Lagerplatz nicht gefunden!");
			}

			// An unknown article number makes First throw InvalidOperationException rather than
			// DataProviderException.
			var artikel = this.artikelList.First(a => a.Nummer == artikelInfo.Artikel);
			var artikelAuafLp = this.GetArtikelAufWarenLagerPlatz(lagerPlatz, artikel, artikelInfo.Charge, artikelInfo.Mhd);
			// With a single row of the article on the bin the pick page offers no choice and sends
			// no batch or MHD (see PickDatenWithNextPick), so that row is taken.
			if (artikelAuafLp == null && lagerPlatz.Artikel.Count(a => a.Key == artikel.Key) == 1)
			{
				artikelAuafLp = lagerPlatz.Artikel.First(a => a.Key == artikel.Key);
			}

			if (artikelAuafLp == null)
			{
				throw new DataProviderException("Artikel auf Lagerplatz nicht gefunden!");
			}

		    var pickedMenge = lagerPlatz.RemoveArtikel(artikelAuafLp, artikelInfo.Menge, true);
			// With another MHD/batch chosen for the rest, the position's whole PickMenge is due, so
			// a partial pick splits off the rest as an open position.
			var menge = artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.AnderesMhdCharge ? position.PickMenge : artikelInfo.Menge;
            // Example: PickMenge 10, AnderesMhdCharge, 6 removed; menge is 10, so for an MHD or
            // batch article the position becomes PickMenge 6, Gepickt, and a new open position of
            // 4 is inserted right after it.
            if (MengenUtils.IsMengeEqualTo(pickedMenge, menge))
			{
				position.Status = PicklistenPositionStatus.Gepickt;
			}
			else if (artikel.IsMhdArtikel || artikel.IsChargeArtikel)
			{
				position.PickMenge = pickedMenge;
				position.Status = PicklistenPositionStatus.Gepickt;
				var boxPlatz = this.defaultBoxenPlatz.GetBox(position.BoxPlatzKey);
				var offenePosition = this.CreatePicklistenPosition(position.Artikel, menge - pickedMenge, position.Bestellung, boxPlatz);
				var index = pickliste.Positionen.IndexOf(position);
				pickliste.Positionen.Insert(index + 1, offenePosition);
			}

			// A separate object keeps the bin row and the picked row apart; its MengeAktuell is
			// the removed amount, not the bin's remainder.
			var artikelCopy = new ArtikelAufWarenLagerPlatzItemForFake();
			artikelCopy.AssignValuesFrom(artikelAuafLp);
		    artikelCopy.MengeAktuell = pickedMenge;

			// Without a box key the row goes to the default pick cart and carries the order key,
			// which GetBoxenFuellenDaten later matches on.
			if (artikelInfo.BoxPlatzKey > 0)
			{
				pickliste.Kommissionierwagen.PutInBox(artikelInfo.BoxPlatzKey, artikelCopy);
			}
			else
			{
				artikelCopy.BestellungKey = position.Bestellung.Key;
				this.defaultPickwagen.Artikel.Add(artikelCopy);
			}

		    return pickedMenge;
		}

		/// <summary>
		/// Walks positions by Prio, then Key, summing all quantities into PicklistenMenge and the
		/// quantities of picked ones into PicklistenPickedMenge. The first position with a status
		/// below Gepickt becomes PicklistenPos and also gets its batch/MHD flags, its
		/// ArtikelSpeicherList and, when needed, the list of selectable rows.
		/// </summary>
		public PickDaten PickDatenWithNextPick(PicklisteForFake pickliste)
		{
			var pickDaten = new PickDaten
			{
				PicklisteKey = pickliste.Key,
				PicklistenMenge = 0,
				PicklistenPickedMenge = 0,
				PositionenUebersicht = new List<PicklistenPosInUebersicht>()
			};

			foreach (var position in pickliste.Positionen.OrderBy(p => p.Prio).ThenBy(p => p.Key))
			{
				pickDaten.PicklistenMenge += position.PickMenge;
				// Relies on the enum order: every status before Gepickt counts as still open.
				if (position.Status < PicklistenPositionStatus.Gepickt)
				{
					if (pickDaten.PicklistenPos == null)
					{
						pickDaten.PicklistenPos = position;

						var validChargesForArticle = this.Lagerplaetze?.FirstOrDefault(p => p.Key == position.WarenLagerPlatzKey)?.Artikel
							.Where(a => a.Key == position.Artikel?.Key).Select<ArtikelAufWarenLagerPlatzItemForFake, ArtikelAufWarenLagerPlatzItem>(i => i).ToList();
						// A batch choice is required only if more than one row of the article on
						// the bin has a batch; with a single such row the pick page sends none, as
						// PickArtikel expects.
						position.IsChargenPflicht = position.Artikel.IsChargeArtikel && validChargesForArticle.Count(c => !string.IsNullOrEmpty(c.ChargeNummer)) > 1;
						// Year greater than 1 skips rows with a default DateTime as MHD; two rows
						// with real dates make the MHD choice required.
						position.IsMhdPflicht = position.Artikel.IsMhdArtikel && validChargesForArticle.Count(c => c.Mhd.Year > 1) > 1;
						position.ArtikelSpeicherList = ArtikelSpeicherListFromArtikel(position.Artikel);
						if (position.IsChargenPflicht || position.IsMhdPflicht)
						{
							// Left null when no choice is required, so the page shows no
							// selection.
							pickDaten.ValidMhdChargeCombinations = validChargesForArticle;
						}
					}
				}
				else
				{
					pickDaten.PicklistenPickedMenge += position.PickMenge;
				}

				var posInUebersicht = new PicklistenPosInUebersicht
				{
					PickMenge = position.PickMenge,
					Status = position.Status,
					WarenLagerPlatzName = position.WarenLagerPlatzName,
					ArtikelNummer = position.Artikel.Nummer
				};
				pickDaten.PositionenUebersicht.Add(posInUebersicht);
			}

			// Stays null when the pick list has no cart or the cart has no boxes.
			pickDaten.Boxen = pickliste.Kommissionierwagen?.Boxen?.Select(box => new BoxPlatz { Key = box.Key, BoxPlatzId = box.Name }).ToList();

			return pickDaten;
		}

		/// <summary>
		/// Sets the reserved-order count on the stored template itself, by name: 3 for
		/// "Zone10-Parfum", 5 for "Boxen", 0 otherwise; the value persists for later readers.
		/// </summary>
		public PicklistenVorlage GetPicklistenVorlagenAnzahl(int picklistenVorlageId)
		{
			var vorlage = this.PicklistenVorlagen.First(v => v.Key == picklistenVorlageId);
			if (vorlage.Name == "Zone10-Parfum")
			{
				vorlage.AnzahlReservierterAuftraege = 3;
			}
			else if (vorlage.Name == "Boxen")
			{
				vorlage.AnzahlReservierterAuftraege = 5;
			}
			else
			{
				vorlage.AnzahlReservierterAuftraege = 0;
			}

			return vorlage;
		}

		/// <summary>
		/// With an order (auftrag) every template builds a list of that order; without one, only
		/// the templates "Zone10-Parfum" and "Boxen" build a list. For any other name, pickliste
		/// stays null and that null is passed to AddPickliste.
		/// </summary>
		public PicklisteForFake CreatePickliste(int picklistenVorlageId, int kommissionierwagenId = 0, int auftrag = 0)
		{
			var vorlage = this.PicklistenVorlagen.First(v => v.Key == picklistenVorlageId);
			PicklisteForFake pickliste = null;
			// An order number takes priority, so a "Boxen" template with auftrag > 0 takes this
			// branch and its list gets no pick cart.
			if (vorlage.Name == "Zone10-Parfum" || auftrag > 0)
			{
				pickliste = this.PicklisteFromVorlage(vorlage.Name);
				pickliste.Zeitstempel = new DateTime(2017, 10, 28, 14, 3, 39);
				// Without an order, a fixed order number is added; with one, First throws if no
				// order has that key.
				this.AddBestellungToPickliste(pickliste, auftrag > 0 ? this.bestellungen.First(b => b.Key == auftrag).BestellNr : "AU201003245");
				this.AddPickliste(pickliste);
			}
			else if (vorlage.Name == "Boxen")
			{
				pickliste = this.PicklisteFromVorlage(vorlage.Name);
				// FirstOrDefault leaves Kommissionierwagen null for an unknown cart id;
				// PickDatenWithNextPick then returns no boxes.
				pickliste.Kommissionierwagen = this.Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
				pickliste.Zeitstempel = new DateTime(2018, 1, 02, 12, 00, 30);
				this.AddBestellungToPickliste(pickliste, "AU201003246");
				this.AddBestellungToPickliste(pickliste, "AU201003251");
				this.AddPickliste(pickliste);
			}

			return pickliste;
		}

		/// <summary>
		/// Collects every inventory log entry whose bin key matches and copies each into an
		/// ArtikelInventur, keeping one entry per logged count, duplicates included.
		/// </summary>
		public List<ArtikelInventur> GetGezaehlteArtikelAufPlatz(InventurForFake inventur, WarenLagerPlatzForFake warenLagerPlatz)
		{
			var artikellistaerInventur = new List<ArtikelInventur>();

			foreach (var artikelAufWarenLagerPlatzItemForFake in inventur.Log.Where(a =>
				a.WarenLagerPlatz.Key == warenLagerPlatz.Key))
			{
				var artikelInventur = new ArtikelInventur();
				artikelInventur.AssignValuesFrom(artikelAufWarenLagerPlatzItemForFake);
				// Batch, MHD and quantity are set from the log entry after the general copy, so
				// these three come from the counted row.
				artikelInventur.ChargeNummer = artikelAufWarenLagerPlatzItemForFake.ChargeNummer;
				artikelInventur.Mhd = artikelAufWarenLagerPlatzItemForFake.Mhd;
				artikelInventur.MengeAktuell = artikelAufWarenLagerPlatzItemForFake.MengeAktuell;
				artikellistaerInventur.Add(artikelInventur);
			}

			return artikellistaerInventur;
		}

		/// <summary>
		/// Builds one box-filling line per position, in list order, pairing it with a row on the
		/// default pick cart and with the matching content already in its box.
		/// </summary>
		public BoxenFuellenDaten GetBoxenFuellenDaten(PicklisteForFake pickliste)
		{
			var boxenFuellenDaten = new BoxenFuellenDaten
			{
				PicklisteKey = pickliste.Key,
				Positionen = new List<BoxenFuellenPosition>()
			};

			// A separate list, so removing matched rows below leaves the pick cart itself
			// unchanged.
			List<ArtikelAufWarenLagerPlatzItemForFake> artikelAufPickwagenClone = this.defaultPickwagen.Artikel.ToList();

			foreach (PicklistenPositionForFake position in pickliste.Positionen)
			{
				// A position without a box gets the box of its order, and keeps it on later calls
				// because the key is written back.
				if (position.BoxPlatzKey == 0)
				{
                    WarenLagerPlatzForFake box = this.defaultBoxenPlatz.GetBoxForBestellung(position.Bestellung);
                    position.BoxPlatzKey = box.Key;
					position.BoxPlatzName = box.Name;
				}

				// Matches by article key and order key; the first such row is used.
				var artikelAufPickwagen = artikelAufPickwagenClone.FirstOrDefault(a => a.Key == position.Artikel.Key && a.BestellungKey == position.Bestellung.Key);

                var artikelInBox = defaultBoxenPlatz.GetBox(position.BoxPlatzKey).Artikel.FirstOrDefault(a =>
                    a.Key == position.Artikel.Key
                    && a.ChargeNummer == artikelAufPickwagen.ChargeNummer
                    && a.Mhd.Equals(artikelAufPickwagen.Mhd)
                    && a.BestellungKey == position.Bestellung.Key);

                var boxInhalt = new BoxenFuellenPosition
				{
					Artikel = position.Artikel,
					ArtikelSpeicherList = this.ArtikelSpeicherListFromArtikel(position.Artikel),
					BoxPlatzKey = position.BoxPlatzKey,
					BoxPlatzName = position.BoxPlatzName,
					BestellNr = position.Bestellung.BestellNr,
					BestellungKey = position.Bestellung.Key,
					MengePickwagen = artikelAufPickwagen.MengeAktuell,
					Charge = artikelAufPickwagen.ChargeNummer,
					Mhd = artikelAufPickwagen.Mhd,
					MengeBox = artikelInBox?.MengeAktuell ?? 0
				};
				boxenFuellenDaten.Positionen.Add(boxInhalt);
				// Removing the used row lets a second position of the same article and order pair
				// with the next cart row instead of the same one.
				artikelAufPickwagenClone.Remove(artikelAufPickwagen);
			}

			return boxenFuellenDaten;
		}

		#endregion

	}
}
