/*
 * Wraps one storage record of an article for display as a list row. The model is kept as passed,
 * and a localized line is built once from its current quantity and storage-place name. A null
 * record is rejected.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using AutoMapper;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public class ArtikelEinlagerungInfoViewModel : BaseViewModel
	{
		public ArtikelEinlagerungInfoViewModel(IBaseViewModelParams parameters, ArtikelEinlagerungInfo einlagerungInfo)
			: base(parameters)
		{
			EinlagerungInfo = einlagerungInfo ?? throw new ArgumentNullException(nameof(einlagerungInfo));
			// Built only once. Later changes to the quantity or place name on the model do not
			// refresh this text.
			MengeAktuellText = LocalizationProvider.Localize("Wareneingang_SelectArtikel_ArtikelEinlagerungInfo_MengeAktuellText",
				EinlagerungInfo.MengeAktuell, EinlagerungInfo.LagerPlatzName);
		}

		public ArtikelEinlagerungInfo EinlagerungInfo { get; }

		public string MengeAktuellText { get; }
	}
}
