/*
 * First step of a stock addition booking. The user enters an article and a quantity through the
 * inherited ArtikelEingabe component, which looks articles up via the injected request. When entry
 * finishes, the result is stored on the shared IPlusbuchung, and the storage-place page reads it
 * from there as BuchungArtikel.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung
{
	public class SelectArtikelViewModel : Generic.SelectArtikelViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>
	{
		private readonly IPlusbuchung plusbuchung;

		public SelectArtikelViewModel(IPageViewModelParams parameters, IPlusbuchung plusbuchung, IFindArtikelByArtikelSpeicherServiceRequest<Artikel> findArtikelByArtikelSpeicherServiceRequest) : base(parameters)
		{
			this.plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));

			// Quantity can only be typed in or locked; no other modes are offered on this page.
			ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);
			ArtikelEingabe.FindArtikelServiceRequest = findArtikelByArtikelSpeicherServiceRequest;

			Title = LocalizationProvider.Localize("Plusbuchung_SelectArtikel_Title");
		}

		protected override void ArtikelEingabe_OnFinished(CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikel<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel, CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
		{
			plusbuchung.BuchungArtikel = buchungArtikel;
		}
	}
}
