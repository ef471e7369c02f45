/*
 * Page model that lists the current replenishment positions. On every appearance it builds one row
 * view model per entry of nachschub.Nachschubliste and swaps them into Positions in a single range
 * replacement, so entries changed on other pages show up when the user returns.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
	public class OverviewModel : PageViewModel
	{
		public ObservableRangeCollection<NachschublisteInOverviewViewModel> Positions { get; }

		private readonly INachschub nachschub;

		public OverviewModel(IPageViewModelParams parameters, INachschub nachschub) : base(parameters)
		{
			this.nachschub = nachschub ?? throw new ArgumentNullException(nameof(nachschub));

			Title = LocalizationProvider.Localize("Kommissionierung_PicklisteOverview_Title");

			Positions = new ObservableRangeCollection<NachschublisteInOverviewViewModel>();
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			UpdatePositions();
		}

		private void UpdatePositions()
		{
			var viewModels = new List<NachschublisteInOverviewViewModel>();

			var positions = nachschub.Nachschubliste;
			foreach (var position in positions)
			{
				var vm = CreateViewModel<NachschublisteInOverviewViewModel>(position);
				viewModels.Add(vm);
			}

			// Rows are built in a local list first, so Positions is changed in one call rather
			// than once per item.
			Positions.ReplaceRange(viewModels, true);
		}
	}
}
