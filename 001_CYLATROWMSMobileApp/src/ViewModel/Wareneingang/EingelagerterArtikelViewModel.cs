/*
 * Serves as a list group header for one article, with one child row per storage record. The
 * constructor keeps the article as Model, asks for its preview image, sets the quantity title and
 * a barcode-and-number detail line, then fills the group. UpdateItems rebuilds every child view
 * model sorted by storage-place name using the given comparer, then replaces the group's items in
 * one SetItems call. UpdateItems and SetTitleText are public, so the header and its rows can be
 * refreshed after the article's data changes.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public class EingelagerterArtikelViewModel : ListGroupHeaderViewModel<ArtikelEinlagerungInfoViewModel>
	{
		private string mengeAktuellText;

		public EingelagerterArtikelViewModel(IBaseViewModelParams parameters, ArtikelMitEinlagerungen artikel,
				IImageProvider imageProvider)
			: base(parameters)
		{
			Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
			// The same article object serves as the group's Model and as the typed Artikel
			// property.
			Model = artikel;

			imageProvider.LoadVorschauBild(Artikel, ImageSize.Preview);
			SetTitleText();
			// Fixed at construction; unlike MengeAktuellText it has no setter and raises no change
			// notification.
			DetailText = $"{Artikel.Barcode} {Artikel.Nummer}";

			UpdateItems();
		}

		public ArtikelMitEinlagerungen Artikel { get; }

		public string MengeAktuellText
		{
			get => mengeAktuellText;
			set => Set(ref mengeAktuellText, value, false, nameof(MengeAktuellText));
		}

		public string DetailText { get; }
		
		public void UpdateItems()
		{
			var items = new List<ArtikelEinlagerungInfoViewModel>();

			// Rows are created fresh on every call, so existing row view models are replaced, not
			// updated.
			foreach (var einlagerungInfo in Artikel.EinlagerungInfos.OrderBy<ArtikelEinlagerungInfo, object>(i => i.LagerPlatzName, new AlphanumComparator()))
			{
				var platzViewModel = CreateViewModel<ArtikelEinlagerungInfoViewModel>(einlagerungInfo);
				items.Add(platzViewModel);
			}

			SetItems(items);
		}

		public void SetTitleText()
		{
			// Goes through the notifying setter, so bindings pick up the new quantity each time
			// this is called.
			MengeAktuellText = LocalizationProvider.Localize(
				"Wareneingang_SelectArtikel_EingelagerterArtikel_MengeAktuellText", Artikel.MengeAktuell, Artikel.Name);
		}
	}
}
