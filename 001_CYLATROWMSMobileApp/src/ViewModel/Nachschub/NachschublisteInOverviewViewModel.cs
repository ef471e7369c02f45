/*
 * Wraps one replenishment-list entry as a row in the overview list. All display values are
 * computed once in the constructor, so later changes to the entry do not reach Text or DetailText.
 */
using System;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
	public class NachschublisteInOverviewViewModel : BaseViewModel
	{
		public ArtikelAufNachschubliste ArtikelAufNachschublisteInUebersicht { get; }
		public string Text { get; }
		public string DetailText { get; }
		public bool HasBeenPicked { get; }

		public NachschublisteInOverviewViewModel(IBaseViewModelParams parameters, ArtikelAufNachschubliste artikelAufNachschubliste, IMengeFormatter mengeFormatter) : base(parameters)
		{
			ArtikelAufNachschublisteInUebersicht = artikelAufNachschubliste ?? throw new ArgumentNullException(nameof(artikelAufNachschubliste));
			Model = artikelAufNachschubliste;

			ArtikelAufNachschubliste positon = ArtikelAufNachschublisteInUebersicht;

			Text = positon.WarenlagerPlatzName;

			string formattedAnzahl = mengeFormatter.FormatMenge(positon.Menge);
			// With FormatMenge returning "3" and Nummer "4711", DetailText becomes "3 x 4711".
			DetailText = string.Format("{0} x {1}", formattedAnzahl, positon.Nummer);

			// Fixed at false; the property is get-only, so nothing can change it later.
			HasBeenPicked = false;
		}
	}
}
