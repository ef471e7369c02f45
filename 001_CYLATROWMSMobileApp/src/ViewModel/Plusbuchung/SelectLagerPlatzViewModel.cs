/*
 * Storage-place step of a stock addition booking, built on the generic place-selection page. It
 * reads the article chosen earlier from the shared IPlusbuchung to build the instruction and the
 * starting quantity. It writes back the found place, the comment and every quantity change.
 * Quantity changes are mirrored only while the page is visible, because the handler is attached on
 * appearing and detached on disappearing. Submission is blocked when the user options require a
 * comment and none has been entered.
 */
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung
{
	public class SelectLagerPlatzViewModel : Generic.SelectLagerPlatzForArtikelViewModel
	{
		public IPlusbuchung Plusbuchung { get; }
		public MengenEingabeViewModel MengenEingabeViewModel { get; }

		public string MengeTitle { get; }

		public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ISelectLagerPlatz selectLagerPlatz, IPlusbuchung plusbuchung, IGetWorkflowsServiceRequest getWorkflowsServiceRequest) : base(parameters, selectLagerPlatz, getWorkflowsServiceRequest)
		{
			this.Plusbuchung = plusbuchung ?? throw new ArgumentNullException(nameof(plusbuchung));

			// Created without a model; its quantity is filled in on each appearance.
			MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>(null);
			MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);

			Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Title");
			// Called here and again on appearing, because the article may not be set yet or may
			// change between visits.
			UpdateInstruction();
			LagerPlatzTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LagerPlatz");
			CommentTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Comment");
			MengeTitle = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Menge");
			SubmitButtonText = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Submit_Button_Title");

			LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LeerePlaetze");
			BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_BelegtePlaetze");
			DesiredFocusIdentifier = "ArtikelOrLagerPlatz";
		}

		protected override void SetComment(string value)
		{
			Plusbuchung.Comment = value;
		}

		protected override string GetComment()
		{
			return Plusbuchung?.Comment ?? string.Empty;
		}

		protected override int GetCurrentArtikelId()
		{
			// Requires BuchungArtikel and its Artikel to have been set by the article step before
			// this is called.
			return Plusbuchung.BuchungArtikel.Artikel.Key;
		}

		protected override void SubmitArtikelOrLagerPlatz()
		{
			// The comment check runs only when the option is exactly true; a missing user state or
			// missing options skip the check and go on to submit.
			if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtPlusbuchung == true && string.IsNullOrEmpty(Comment))
			{
				string message = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Kommentar_Fehlt");
				TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
				SetFocus(nameof(Comment));
				return;
			}

			base.SubmitArtikelOrLagerPlatz();
		}

		protected override void LagerPlatz_OnSucceeded()
		{
			Plusbuchung.LagerPlatz = LagerPlatzServiceRequest.Result;
		}

		protected override void LagerPlatz_OnThrewException(Exception e)
		{
			// Exact type comparison: only NotFoundException itself gets the localized not-found
			// message, while derived types go to the general exception handler.
			if (e.GetType() == typeof(NotFoundException))
			{
				string message = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_LagerPlatzNotFound");
				TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
			}
			else
			{
				ExceptionHandler.HandleException(e);
			}
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			UpdateInstruction();

			// Quantity starts from the earlier entry, or 1 when no article info exists. It is set
			// before the handler is attached, so this assignment is not routed back through it.
			MengenEingabeViewModel.Menge = Plusbuchung?.BuchungArtikel?.ArtikelInfo?.Menge ?? 1d;
			MengenEingabeViewModel.PropertyChanged += MengenEingabeViewModel_PropertyChanged;
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			MengenEingabeViewModel.PropertyChanged -= MengenEingabeViewModel_PropertyChanged;
		}

		private void UpdateInstruction()
		{
			WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel = Plusbuchung?.BuchungArtikel;
			if (buchungArtikel == null)
			{
				return;
			}

			// Example: an article with charge C7 and an MHD gives the localized text followed by "
			// - C7 - " and the short date. An article that is neither a charge article nor an MHD
			// article gets the bare text.
			string instruction = LocalizationProvider.Localize("Plusbuchung_SelectLagerPlatz_Instruction", buchungArtikel.Artikel.Nummer);

			if (buchungArtikel.Artikel.IsChargeArtikel)
			{
				instruction += $" - {buchungArtikel.ArtikelInfo.Charge}";
			}

			if (buchungArtikel.Artikel.IsMhdArtikel)
			{
				string formattedMhd = DateTimeFormatter.ToShortDate(buchungArtikel.ArtikelInfo.Mhd);
				instruction += $" - {formattedMhd}";
			}

			Instruction = instruction;
		}

		private void MengenEingabeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals(nameof(MengenEingabeViewModel.Menge)))
			{
				if (Plusbuchung?.BuchungArtikel?.ArtikelInfo != null)
				{
					Plusbuchung.BuchungArtikel.ArtikelInfo.Menge = MengenEingabeViewModel.Menge;
				}
			}
		}
	}
}
