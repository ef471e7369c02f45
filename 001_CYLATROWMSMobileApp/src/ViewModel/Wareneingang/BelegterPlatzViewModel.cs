/*
 * Shows an occupied storage-place suggestion. It reuses the empty-place view model and replaces
 * Name with the place name followed by its total count in parentheses.
 */
using AutoMapper;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public class BelegterPlatzViewModel : LeererPlatzViewModel
	{
		public BelegterPlatzViewModel(IBaseViewModelParams parameters, WarenLagerPlatzVorschlag platz)
			: base(parameters, platz)
		{
			Name = $"{platz.Name} ({platz.AnzahlGesammt})";
		}
	}
}
