/*
 * Turns one DatetimeDataSince item into a bar of the Inventur chart. The count and date are copied
 * once at construction. The chart reads these copies for its maximum, and its title uses the
 * smallest NumberOfItems across the bars.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	/// <summary>
	/// Viewmodel based on <see cref="BaseViewModel"/> for <see cref="DatetimeDataSince"/>.
	/// </summary>
	public class DatetimeDataSinceViewModel : BaseViewModel
	{
		public DatetimeDataSinceViewModel(IBaseViewModelParams parameters, DatetimeDataSince categoryData) : base(parameters)
		{
			CategoryData = categoryData ?? throw new ArgumentNullException(nameof(categoryData));
			this.NumberOfItems = CategoryData.NumberOfItems;
			Date = CategoryData.Date;
		}

		public DatetimeDataSince CategoryData { get; set; }

		public DateTime Date { get; }

		public int NumberOfItems { get; set; }
	}
}
