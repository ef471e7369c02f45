/*
 * Shows a DatetimeDataPreview as a list row. The title joins the model's title with the date,
 * using the formatter the list view model puts on the model. If there is no formatter, the date
 * part is empty, giving "Title - ". Details are always null.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	/// <summary>
	/// Viewmodel based on a Datetime query, which contains <see cref="DatetimeDataPreview"/>.
	/// </summary>
	public class DatetimeDataPreviewModel : PreviewModel<DatetimeDataPreview>
	{
		public DatetimeDataPreviewModel(IBaseViewModelParams parameters, DatetimeDataPreview model)
			: base(parameters, model)
		{
		}

		/// <inheritdoc/>
		protected override string GetDetails()
		{
			return null;
		}

		protected override string GetTitle()
		{
			return $"{DefinedModel.Title} - {DefinedModel.DateTimeToStringFormatter?.FormatDateTitle(DefinedModel.Date)}";
		}
	}
}
