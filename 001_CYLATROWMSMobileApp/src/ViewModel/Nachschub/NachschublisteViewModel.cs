/*
 * Shows one replenishment list, titled by its formatted list type, with a quantity loaded through
 * the inherited refresh request. The constructor tags the request with this list's type before the
 * first refresh. The success handler drops any result whose request type no longer matches this
 * list, and otherwise copies Menge and the in-progress flag onto this model.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
	public class NachschublisteViewModel : RefreshViewModel<Nachschubliste, IGetNachschublisteMengeServiceRequest>
	{
		public bool BereitsInBearbeitung { get; set; }

		private readonly INachschubTypeFormatter nachschubTypeFormatter;

		public NachschublisteViewModel(IBaseViewModelParams parameters, CYLATRO.WMS.MobileApp.Core.IServiceProvider serviceProvider, INachschubTypeFormatter nachschubTypeFormatter, Nachschubliste nachschub) : base(parameters, serviceProvider, nachschub)
		{
			this.nachschubTypeFormatter = nachschubTypeFormatter ?? throw new ArgumentNullException(nameof(nachschubTypeFormatter));

			UpdateTitle();
			CheckMenge = false;

			// Must come before RefreshAnzahl so the first request asks for this list's type.
			AnzahlServiceRequest.NachschublisteType = DefinedModel.Type;
			RefreshAnzahl();
		}

		protected override string GetDetails()
		{
			// no details
			return string.Empty;
		}

		protected override string GetTitle()
		{
			return nachschubTypeFormatter?.FormatEnum(DefinedModel.Type);
		}

		protected override double GetMenge()
		{
			return DefinedModel.Menge;
		}

		protected override void AnzahlServiceRequest_OnSucceeded()
		{
			if (DefinedModel.Type != AnzahlServiceRequest.NachschublisteType)
			{
				return;
			}

			base.AnzahlServiceRequest_OnSucceeded();
			// Keeps the previous flag when the request returned no result.
			BereitsInBearbeitung = AnzahlServiceRequest.Result?.BereitsInBearbeitung ?? BereitsInBearbeitung;
		}

		protected override void SetMengeFromServiceReqest(CYLATRO.WMS.MobileApp.Model.Nachschubliste result)
		{
			// A null result leaves the stored Menge as it was.
			if (result != null)
			{
				DefinedModel.Menge = result.Menge;
			}
		}
	}
}
