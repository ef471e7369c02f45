/*
 * Builds the in-memory seed data for the local data provider: suppliers, customer orders with
 * their positions, supplier orders, and articles, each given sequential keys from counters held on
 * the provider. Customer orders are assembled by looking up catalogue articles by exact name,
 * adding them as positions, and usually booking stock for them onto named storage places through
 * the PerformPlusbuchung overloads, which all end in the key-based booking call. Supplier orders
 * look up their supplier by company name in the same way. Every lookup uses First, so the
 * supplier, article and storage place lists must be filled before the matching Initialize method
 * runs, and a misspelled name throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	public partial class DataProvider : IDataProvider
	{
		/// <summary>
		/// Links a supplier order to the first supplier whose Firma equals the given name exactly
		/// (case-sensitive). It copies both the key and the company name, so the order carries the
		/// name as a plain string. With no match, First throws InvalidOperationException.
		/// </summary>
		private void SetLieferantToBestellung(LieferantenBestellungForFake bestellung, string lieferantName)
		{
			Lieferant lieferant = lieferanten.First(l => l.Firma == lieferantName);
			bestellung.LieferantenKey = lieferant.Key;
			bestellung.Lieferant = lieferant.Firma;
		}

		/// <summary>
		/// Creates a position with the requested quantity and fills the rest of it via
		/// AssignValuesFrom, using the first catalogue article whose Name matches. Unlike
		/// AddArtikelToBestellung, it draws no position key from a counter.
		/// </summary>
		private void AddArtikelToLieferantenBestellung(LieferantenBestellungForFake bestellung, double menge, string artikelName)
		{
			ArtikelFromBestellung artikel = new ArtikelFromBestellung() { Menge = menge };
			artikel.AssignValuesFrom(ArtikelList.First(a => a.Name == artikelName));

			bestellung.Artikel.Add(artikel);
		}

		/// <summary>
		/// Replaces the order list and builds thirteen customer orders in sequence. Each block
		/// creates an order, adds positions, often books stock so the articles are present at
		/// storage places, and then registers the order. Registering assigns the key, so keys
		/// follow block order.
		/// </summary>
		private void InitializeBestellungen()
		{
			bestellungen = new List<BestellungForFake>();
			BestellungForFake bestellung;

			#region Bestellung 1
			bestellung = new BestellungForFake() { BestellNr = "AU201003241" };

			// Orders 1 and 2 only add positions and book no stock.
			AddArtikelToBestellung(bestellung, 1, "Laufband");
			AddArtikelToBestellung(bestellung, 2, "Crosstrainer");

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 2
			bestellung = new BestellungForFake() { BestellNr = "AU201003242" };

			AddArtikelToBestellung(bestellung, 1, "Joola Falcon Medium Tischtennisschläger Griff Anatomisch");

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 3
			bestellung = new BestellungForFake() { BestellNr = "AU201003243" };

			// Holds the article returned by each AddArtikelToBestellung call, so the booking that
			// follows targets the same catalogue entry.
			Artikel artikel;

			artikel = AddArtikelToBestellung(bestellung, 1, "Proteinriegel, Müsli, 4er Pack");
			// This resolves to the overload taking an Artikel because the variable is typed
			// Artikel. It books one unit onto the storage place named "15".
			PerformPlusbuchung("15", artikel, 1);

			artikel = AddArtikelToBestellung(bestellung, 2, "Proteinriegel, Nougat, 4er Pack");
			PerformPlusbuchung("16", artikel, 2);

			artikel = AddArtikelToBestellung(bestellung, 1, "Müsliriegel, 8x80g");
			PerformPlusbuchung("17", artikel, 1);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 4
			// The best-before values are today plus one year, and that value plus one day. Both
			// depend on the current date, so the data differs between runs on different days.
			DateTime thisYearMonth = DateTime.Today.AddYears(1);
			DateTime nextMonth = thisYearMonth.AddDays(1);

			bestellung = new BestellungForFake() { BestellNr = "AU201003244" };

			artikel = AddArtikelToBestellung(bestellung, 2, "Energy Cake Riegel 24x125g Mandel");
			// The fourth argument is the charge, passed as null here. This article therefore gets
			// two bookings, of 2 and 1 units, that differ only in best-before date.
			PerformPlusbuchung("15", artikel, 2, null, thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, null, nextMonth);

			artikel = AddArtikelToBestellung(bestellung, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
			// Two bookings that differ only in charge and carry no best-before date.
			PerformPlusbuchung("15", artikel, 1, charge: "4711");
			PerformPlusbuchung("15", artikel, 1, charge: "4712");

			artikel = AddArtikelToBestellung(bestellung, 1, "Weider 52% Protein Bar 24x50g Milchschokolade");
			// Two charges times two best-before dates give four separate one-unit bookings for the
			// same article and place.
			PerformPlusbuchung("15", artikel, 1, charge: "5048", mhd: thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5048", mhd: nextMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5053", mhd: thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5053", mhd: nextMonth);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 5
			bestellung = new BestellungForFake() { BestellNr = "AU201003245" };

			artikel = AddArtikelToBestellung(bestellung, 2, "Lacoste L.12.12. White Eau de Toilette 50 ml");
			// Storage place names are looked up literally, so dotted names like this must exist in
			// the storage place list exactly as written. The booked quantity of 100 exceeds the
			// position quantity of 2; nothing here ties the two together.
			PerformPlusbuchung("10.01.01", artikel, 100);
			artikel = AddArtikelToBestellung(bestellung, 1, "Lacoste pour Femme SET - EDP 50 ml + DG 50 ml + BC 50 ml");
			PerformPlusbuchung("10.01.02", artikel, 100);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 6
			bestellung = new BestellungForFake() { BestellNr = "AU201003246" };

			artikel = AddArtikelToBestellung(bestellung, 1, "Proteinriegel, Müsli, 4er Pack");
			PerformPlusbuchung("15", artikel, 1);

			artikel = AddArtikelToBestellung(bestellung, 3, "Proteinriegel, Nougat, 4er Pack");
			PerformPlusbuchung("16", artikel, 3);

			artikel = AddArtikelToBestellung(bestellung, 1, "Müsliriegel, 8x80g");
			PerformPlusbuchung("17", artikel, 1);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 7
			bestellung = new BestellungForFake() { BestellNr = "AU201003247" };

			// Quantities grow by factors of ten. The last position uses the fractional value
			// 1000.0001, which is passed as the same double to both the position and the booking.
			artikel = AddArtikelToBestellung(bestellung, 10, "Proteinriegel, Müsli, 4er Pack");
			PerformPlusbuchung("15", artikel, 10);

			artikel = AddArtikelToBestellung(bestellung, 100, "Proteinriegel, Nougat, 4er Pack");
			PerformPlusbuchung("16", artikel, 100);

			artikel = AddArtikelToBestellung(bestellung, 1000, "Müsliriegel, 8x80g");
			PerformPlusbuchung("17", artikel, 1000);

			artikel = AddArtikelToBestellung(bestellung, 1000.0001, "Skiwachs");
			PerformPlusbuchung("17", artikel, 1000.0001);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 8
			// Recomputes the same two dates as for order 4 before reusing them.
			thisYearMonth = DateTime.Today.AddYears(1);
			nextMonth = thisYearMonth.AddDays(1);

			bestellung = new BestellungForFake() { BestellNr = "AU201003248" };

			artikel = AddArtikelToBestellung(bestellung, 2, "Energy Cake Riegel 24x125g Kokos");
			PerformPlusbuchung("15", artikel, 1, null, thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, null, nextMonth);

			artikel = AddArtikelToBestellung(bestellung, 2, "All Stars Hy-Pro Deluxe Bar 24x100g Kokos");
			PerformPlusbuchung("15", artikel, 1, charge: "4711");
			PerformPlusbuchung("15", artikel, 1, charge: "4712");

			// The position quantity 4 equals the four one-unit bookings below: charges 5048 and
			// 5053, each with both dates.
			artikel = AddArtikelToBestellung(bestellung, 4, "Weider 52% Protein Bar 24x50g Kokos");
			PerformPlusbuchung("15", artikel, 1, charge: "5048", mhd: thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5048", mhd: nextMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5053", mhd: thisYearMonth);
			PerformPlusbuchung("15", artikel, 1, charge: "5053", mhd: nextMonth);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 9
			bestellung = new BestellungForFake() { BestellNr = "AU201003249" };

			// Orders 9 and 10 hold the same article, quantity and place, and differ only in order
			// number and key.
			artikel = AddArtikelToBestellung(bestellung, 3, "Porsche Design The Essence Eau de Toilette 80 ml");
			PerformPlusbuchung("16", artikel, 3);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 10
			bestellung = new BestellungForFake() { BestellNr = "AU201003250" };

			artikel = AddArtikelToBestellung(bestellung, 3, "Porsche Design The Essence Eau de Toilette 80 ml");
			PerformPlusbuchung("16", artikel, 3);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 11
			bestellung = new BestellungForFake() { BestellNr = "AU201003251" };

			artikel = AddArtikelToBestellung(bestellung, 1, "Erdbeer-Smoothie, 0,2 Liter");
			PerformPlusbuchung("15", artikel, 1);

			artikel = AddArtikelToBestellung(bestellung, 1, "Kiwi-Smoothie, 0,2 Liter");
			PerformPlusbuchung("16", artikel, 1);

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 12
			bestellung = new BestellungForFake() { BestellNr = "AU201003252" };

			artikel = AddArtikelToBestellung(bestellung, 1, "Kinder-Jogginghose, 128");
			// Booked quantities need not equal the position quantity: this position asks for 1
			// while 3 units are booked.
			PerformPlusbuchung("A.01.22", artikel, 3);
			artikel = AddArtikelToBestellung(bestellung, 3, "Erdbeer-Smoothie, 0,2 Liter");
			PerformPlusbuchung("A.01.22", artikel, 5);
			artikel = AddArtikelToBestellung(bestellung, 2.5, "Skiwachs");
			// A fractional booking of 5.7 against a position of 2.5.
			PerformPlusbuchung("A.01.23", artikel, 5.7);
			artikel = AddArtikelToBestellung(bestellung, 1, "Milch 1l");
			// DateTime.Today has no time part, so these best-before dates fall at midnight of the
			// current day or of the given offset.
			PerformPlusbuchung("A.02.22", artikel, 2, mhd: DateTime.Today);
			artikel = AddArtikelToBestellung(bestellung, 2, "Energy Cake Riegel 24x125g Mandel");
			PerformPlusbuchung("A.02.22", artikel, 1, mhd: DateTime.Today);
			PerformPlusbuchung("A.02.22", artikel, 1, mhd: DateTime.Today.AddMonths(2));
			PerformPlusbuchung("A.02.22", artikel, 1, mhd: DateTime.Today.AddDays(2));
			artikel = AddArtikelToBestellung(bestellung, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
			PerformPlusbuchung("A.02.22", artikel, 1, charge: "12345");
			artikel = AddArtikelToBestellung(bestellung, 1, "Isotonischer Drink, 0,5-Liter-Flasche");
			// The positional fourth argument is the charge. This article gets charge 55655 dated
			// today and charge 66566 dated tomorrow.
			PerformPlusbuchung("A.02.22", artikel, 2, "55655", mhd: DateTime.Today);
			PerformPlusbuchung("A.02.22", artikel, 1, "66566", mhd: DateTime.Today.AddDays(1));

			AddBestellung(bestellung);
			#endregion

			#region Bestellung 13
			bestellung = new BestellungForFake() { BestellNr = "AU201003253" };

			// A position quantity of 0.3 with one unit booked.
			artikel = AddArtikelToBestellung(bestellung, 0.3, "Skiwachs");
			PerformPlusbuchung("15", artikel, 1);

			AddBestellung(bestellung);
			#endregion
		}

		#region PerformPlusbuchungen
		/// <summary>
		/// Convenience overload that first resolves the article by exact name, then delegates to
		/// the Artikel overload below. A call with an Artikel-typed variable never reaches it.
		/// </summary>
		private void PerformPlusbuchung(string lagerPlatzName, string artikelName, double menge, string charge = null, DateTime? mhd = null)
		{
			ArtikelForFake artikel = ArtikelList.First(a => a.Name == artikelName);
			PerformPlusbuchung(lagerPlatzName, artikel, menge, charge, mhd);
		}
		/// <summary>
		/// Looks up the storage place by name and wraps the article key, quantity and charge in a
		/// booking info. It passes that info, with the place key, to the key-based booking and
		/// discards the result.
		/// </summary>
		private void PerformPlusbuchung(string lagerPlatzName, Artikel artikel, double menge, string charge = null, DateTime? mhd = null)
		{
			WarenLagerPlatzForFake lagerPlatz = lagerplaetze.First(l => l.Name == lagerPlatzName);

			WarenBuchungArtikelInfoWithArtikelKey info = new WarenBuchungArtikelInfoWithArtikelKey()
			{
				Key = artikel.Key,
				Menge = menge,
				Charge = charge
			};

			// Mhd is assigned only when a date was given, so a booking without one keeps whatever
			// default the info type provides.
			if (mhd.HasValue)
			{
				info.Mhd = mhd.Value;
			}

			SingleWarenBuchung buchung = new SingleWarenBuchung()
			{
				ArtikelInfo = info
			};

			PerformPlusbuchung(lagerPlatz.Key, buchung);
		}
		/// <summary>
		/// Does the same wrapping as the overload above, but takes the storage place key directly
		/// and returns the booking result to the caller.
		/// </summary>
		private WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, ArtikelForFake artikel, double menge, string charge = null, DateTime? mhd = null)
		{
			WarenBuchungArtikelInfoWithArtikelKey info = new WarenBuchungArtikelInfoWithArtikelKey()
			{
				Key = artikel.Key,
				Menge = menge,
				Charge = charge
			};

			if (mhd.HasValue)
			{
				info.Mhd = mhd.Value;
			}

			SingleWarenBuchung buchung = new SingleWarenBuchung()
			{
				ArtikelInfo = info
			};

			return PerformPlusbuchung(lagerPlatzKey, buchung);
		}
		#endregion

		/// <summary>
		/// Adds a position that references the catalogue article object found by name, and returns
		/// that article so the caller can book stock for it.
		/// </summary>
		private Artikel AddArtikelToBestellung(BestellungForFake bestellung, double menge, string artikelName)
		{
			ArtikelForFake artikelFromBestellung = ArtikelList.First(a => a.Name == artikelName);
			// The position counter is provider-wide and never reset per order: order 1's two
			// positions take consecutive keys, and order 2's single position takes the next one.
			// The counter is incremented before use, so the first key is its starting value plus
			// one.
			latestBestellPositionId++;

			BestellPosition bestellPosition = new BestellPosition()
			{
				Artikel = artikelFromBestellung,
				Key = latestBestellPositionId,
				Menge = menge
			};

			bestellung.Positionen.Add(bestellPosition);

			return artikelFromBestellung;
		}

		private void AddBestellung(BestellungForFake bestellung)
		{
			// Pre-increments the shared counter, so each registered order gets a key one higher
			// than the last. Registering the same object twice would add it to the list twice and
			// overwrite its key.
			this.latestBestellungId += 1;
			bestellung.Key = latestBestellungId;
			bestellungen.Add(bestellung);
		}

		/// <summary>
		/// Replaces the supplier order list and builds ten supplier orders with fixed creation and
		/// delivery timestamps. The supplier list and the article list must already be filled,
		/// since both are searched with First.
		/// </summary>
		private void InitializeLieferantenBestellungen()
		{
			lieferantenBestellungen = new List<LieferantenBestellungForFake>();
			LieferantenBestellungForFake lieferantenBestellung;

			#region Bestellung 1
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017111023",
				Erstellt = new DateTime(2017, 10, 27, 14, 3, 39),
				Lieferdatum = new DateTime(2017, 10, 28)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Alpenblick Sporthandel");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 5, "Crosstrainer");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 5, "Kinder-Jogginghose, 128");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 8, "Laufband");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 2
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017111024",
				Erstellt = new DateTime(2017, 10, 28, 14, 3, 39),
				Lieferdatum = new DateTime(2017, 10, 29)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Alpenblick Sporthandel");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 2, "Crosstrainer");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 3
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017111021",
				Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 11, 26)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Fitness und Ernährung");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 100, "Isotonischer Drink, 0,5-Liter-Flasche");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 4
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017111030",
				Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 11, 26)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Alpenblick Sporthandel");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 10, "Isotonischer Drink, 0,5-Liter-Flasche");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 5
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017111031",
				Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 11, 26)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Nordwind Sporthandel");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Erdbeer-Smoothie, 0,2 Liter");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Kiwi-Smoothie, 0,2 Liter");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Proteinriegel, Müsli, 4er Pack");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Proteinriegel, Nougat, 4er Pack");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 2, "Müsliriegel, 8x80g");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Fitnesstracker");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Pulsuhr");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 2, "Langhantelstange, 180 cm");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Magnesia, am Stück");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Yogamatte");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 1, "Trampolin");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 6
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "BE2017121026",
				Erstellt = new DateTime(2017, 12, 4, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 12, 5)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Gipfelglück Skiausrüstung");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 100, "Skiwachs");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 7
			// Order numbers are free-form strings; short numeric ones sit alongside the longer
			// ones, and nothing checks their format or uniqueness.
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "5662",
				Erstellt = new DateTime(2017, 11, 27, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 12, 4)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Joola Tischtennis GmbH & Co. KG");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 20, "Joola Falcon Medium Tischtennisschläger Griff Anatomisch");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 8
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "4517",
				Erstellt = new DateTime(2016, 12, 14, 14, 5, 53),
				Lieferdatum = new DateTime(2016, 12, 21)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Muster Bauteile bauteile.example");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 33, "Porsche Design The Essence Eau de Toilette 80 ml");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 9
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "4516",
				Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
				Lieferdatum = new DateTime(2017, 11, 26)
			};
			SetLieferantToBestellung(lieferantenBestellung, "Molkerei Sonnenhof");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 10, "Milch 1l");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 3, "Milchkännchen");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion

			#region Bestellung 10
			lieferantenBestellung = new LieferantenBestellungForFake()
			{
				BestellNr = "6654",
				Erstellt = new DateTime(2019, 1, 27, 16, 34, 26),
				Lieferdatum = new DateTime(2019, 2, 1),
				IsExternalWarehouse = true
			};
			SetLieferantToBestellung(lieferantenBestellung, "Nordwind Sporthandel");

			AddArtikelToLieferantenBestellung(lieferantenBestellung, 5, "Erdbeer-Smoothie, 0,2 Liter");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 20, "Müsliriegel, 8x80g");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 3, "Fitnesstracker");
			AddArtikelToLieferantenBestellung(lieferantenBestellung, 3, "Pulsuhr");

			AddLieferantenBestellung(lieferantenBestellung);
			#endregion
		}

		private void AddLieferant(Lieferant lieferant)
		{
			// Uses the same pre-increment key scheme as orders, so the first supplier gets the
			// counter's starting value plus one.
			latestLieferantId += 1;
			lieferant.Key = latestLieferantId;
			lieferanten.Add(lieferant);
		}

		/// <summary>
		/// Seven suppliers whose Firma values are the names the supplier orders look up. Changing a
		/// company name here breaks the matching SetLieferantToBestellung call. Two entries use
		/// String.Empty for postal code and town.
		/// </summary>
		private void InitializeLieferanten()
		{
			lieferanten = new List<Lieferant>();

			AddLieferant(new Lieferant() { LieferantNr = "201604059", Firma = "Alpenblick Sporthandel", Plz = "41747", Ort = "Viersen", Land = "Deutschland" });
			AddLieferant(new Lieferant() { LieferantNr = "201604064", Firma = "Fitness und Ernährung", Plz = "44577", Ort = "Castrop-Rauxel", Land = "Deutschland" });
			AddLieferant(new Lieferant() { LieferantNr = "201604068", Firma = "Nordwind Sporthandel", Plz = "58511", Ort = "Lüdenscheid", Land = "Deutschland" });
			AddLieferant(new Lieferant() { LieferantNr = "201604053", Firma = "Gipfelglück Skiausrüstung", Plz = "42551", Ort = "Velbert", Land = "Deutschland" });
			AddLieferant(new Lieferant() { LieferantNr = "201500001", Firma = "Joola Tischtennis GmbH & Co. KG", Plz = "76833", Ort = "Siebeldingen", Land = "Deutschland" });
			AddLieferant(new Lieferant() { LieferantNr = "201500002", Firma = "Muster Bauteile bauteile.example", Plz = String.Empty, Ort = String.Empty, Land = "CZ" });
			AddLieferant(new Lieferant() { LieferantNr = "201500003", Firma = "Molkerei Sonnenhof", Plz = String.Empty, Ort = String.Empty, Land = "Deutschland" });
		}

		private void AddArtikel(ArtikelForFake artikel)
		{
			this.latestArtikelId += 1;
			artikel.Key = this.latestArtikelId;
			// Double.Epsilon is the smallest positive double, so this test only catches a factor
			// of exactly zero (or a subnormal value). For example, Faktor 0 becomes 1 while 0.5
			// stays 0.5.
			if (Math.Abs(artikel.Faktor) < Double.Epsilon)
			{
				artikel.Faktor = 1;
			}
			ArtikelList.Add(artikel);
		}
	}
}
