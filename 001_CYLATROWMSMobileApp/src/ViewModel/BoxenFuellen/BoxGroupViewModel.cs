/*
 * Presents one box of the box-filling list as a collapsible group header whose child rows are
 * BoxItemViewModel instances, one per item of the BoxenFuellenGroup model. The constructor
 * computes everything once from the model: the done flag, the child rows, the formatted quantities
 * and the localized box and order texts. No code here refreshes these values afterwards. The info
 * command hands the group's box key and name to the application controller.
 */
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxGroupViewModel : ListGroupHeaderViewModel<BoxItemViewModel>
    {
        private readonly IMengeFormatter mengeFormatter;
        private readonly IApplicationController applicationController;
        private bool isDone;

        public BoxenFuellenGroup BoxenFuellenGroup { get; }

        public string Text { get; private set; }

        public string DetailText { get; private set; }

        public string MengePickwagen { get; private set; }

        public string MengeBox { get; private set; }

        /// <summary>
        /// Marking a group done also collapses it. Collapsed is written only when Set reports a
        /// change, so a group that starts out not done keeps whatever collapse state the base class
        /// gave it.
        /// </summary>
        public bool IsDone
        {
            get => isDone;

            private set
            {
                if (Set(ref isDone, value))
                {
                    Collapsed = value;
                }
            }
        }

        public RelayCommand BoxPlatzInfoCommand { get; }

        public BoxGroupViewModel(IBaseViewModelParams parameters, [NotNull] BoxenFuellenGroup boxenFuellenGroup, [NotNull] IMengeFormatter mengeFormatter, [NotNull] IApplicationController applicationController) : base(parameters)
        {
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            BoxenFuellenGroup = boxenFuellenGroup ?? throw new ArgumentNullException(nameof(boxenFuellenGroup));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            BoxPlatzInfoCommand = CreateCommand(ShowBoxPlatzInformationen, nameof(BoxPlatzInfoCommand));
            UpdateDone();
            UpdateItems();
            UpdateMengen();
            UpdateText();
            UpdateDetailText();
        }

        private void UpdateItems()
        {
            List<BoxItemViewModel> items = new List<BoxItemViewModel>();
            // A null Items collection yields an empty child list rather than an exception, and
            // SetItems still runs so the group always receives a list.
            if (BoxenFuellenGroup.Items != null)
            {
                foreach (BoxenFuellenItem item in BoxenFuellenGroup.Items)
                {
                    // Each row wraps one model item, in the same order as Items.
                    BoxItemViewModel viewModel = CreateViewModel<BoxItemViewModel>(item);
                    items.Add(viewModel);
                }
            }
            SetItems(items);
        }

        private void UpdateText()
        {
            Text = LocalizationProvider.Localize("BoxenFuellen_BoxenGroup_Box", BoxenFuellenGroup.BoxPlatzName);
        }

        private void UpdateDetailText()
        {
            DetailText = LocalizationProvider.Localize("BoxenFuellen_BoxenGroup_Bestellung", BoxenFuellenGroup.BestellNr);
        }

        private void UpdateMengen()
        {
            MengePickwagen = mengeFormatter.FormatMenge(BoxenFuellenGroup.MengePickwagen);
            MengeBox = mengeFormatter.FormatMenge(BoxenFuellenGroup.MengeBox);
        }

        private void ShowBoxPlatzInformationen()
        {
            // Only the key and the display name are filled in, so the info screen receives a
            // partial BoxPlatz built from the group rather than one loaded from a service.
            BoxPlatz boxPlatz = new BoxPlatz
            {
                Key = BoxenFuellenGroup.BoxPlatzKey,
                BoxPlatzId = BoxenFuellenGroup.BoxPlatzName
            };
            applicationController.ShowBoxPlatzInformationen(boxPlatz);
        }

        private void UpdateDone()
        {
            // A group counts as done once nothing is left on the pick cart for it, including
            // negative quantities: MengePickwagen 0 or -1 gives true, 1 gives false.
            IsDone = BoxenFuellenGroup.MengePickwagen <= 0;
        }
    }
}
