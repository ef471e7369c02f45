/*
 * Turns one DatetimeData item into a chart bar. The count and date are copied when the bar is
 * built. Later changes to the model do not reach the bar. NumberOfItems can be set so that
 * grouping code can add to a bar's total.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	/// <summary>
	/// Wraps the <see cref="DatetimeData"/> in an <see cref="IBaseViewModel"/>.
	/// </summary>
	public class DatetimeDataViewModel : BaseViewModel
	{
		public DatetimeDataViewModel(IBaseViewModelParams parameters, DatetimeData categoryData) : base(parameters)
		{
			CategoryData = categoryData ?? throw new ArgumentNullException(nameof(categoryData));
			this.NumberOfItems = CategoryData.NumberOfItems;
			Date = CategoryData.Date;
		}

		public DatetimeData CategoryData { get; }

		public DateTime Date { get; }

		public int NumberOfItems { get; set; }
	}
}
