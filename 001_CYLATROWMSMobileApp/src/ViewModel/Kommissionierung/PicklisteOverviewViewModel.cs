/*
 * Shows the overview of all positions in the current pick data as rows. The rows are rebuilt from
 * the pick domain each time the page appears. Positions keeps the same instance, and ReplaceRange
 * swaps its contents so bindings stay attached.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklisteOverviewViewModel : PageViewModel
    {
        private readonly IPickDomain pickDomain;

        public PicklisteOverviewViewModel(IPageViewModelParams parameters, IPickDomain pickDomain) : base(parameters)
        {
            this.pickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));

            Title = LocalizationProvider.Localize("Kommissionierung_PicklisteOverview_Title");

            Positions = new ObservableRangeCollection<PicklistenPosInOverviewViewModel>();
        }

        public ObservableRangeCollection<PicklistenPosInOverviewViewModel> Positions { get; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdatePositions();
        }

        private void UpdatePositions()
        {
            List<PicklistenPosInOverviewViewModel> positions = new List<PicklistenPosInOverviewViewModel>();

            // With no pick data or no overview the loop is skipped, and the list becomes empty
            // instead of keeping the old rows.
            var pickDatenPositions = pickDomain.PickDaten?.PositionenUebersicht;

            if (pickDatenPositions != null)
            {
                foreach (var pos in pickDatenPositions)
                {
                    var positionenViewModel = CreateViewModel<PicklistenPosInOverviewViewModel>(pos);

                    positions.Add(positionenViewModel);
                }
            }

            Positions.ReplaceRange(positions);
        }
    }
}
