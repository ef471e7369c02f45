using System;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
	/// <summary>
	/// Provides a Service to Parse a DateTime to a formatted string to Display in Dashboard.
	/// </summary>
	public interface IDateTimeToStringFormatter
	{
		/// <summary>
		/// A date format string for chart axis labels; each formatter supplies its own value.
		/// </summary>
		public string DateLabelFormat { get; }

		/// <summary>
		/// Formats the given DateTime to String.
		/// </summary>
		/// <param name="dateTime">The date to stringify.</param>
		/// <returns>The stringified date.</returns>
		string FormatDateTitle(DateTime dateTime);
	}

	/// <summary>
	/// Provides a implementation for <see cref="IDateTimeToStringFormatter"/> which Formats the given DateTime to a Date.
	/// </summary>
	public class DateTimeToDateFormatter : IDateTimeToStringFormatter
	{
		public DateTimeToDateFormatter(ILocalizationProvider localizationProvider)
		{
			if (localizationProvider == null)
				throw new ArgumentNullException(nameof(localizationProvider));
			// Day labels use a localized format, while the title uses the current culture's short
			// date.
			DateLabelFormat = localizationProvider.Localize("DateTimeFormatter_DateLabelFormat");
		}

		public string DateLabelFormat { get; }


		public string FormatDateTitle(DateTime dateTime)
		{
			return dateTime.ToShortDateString();
		}
	}

	/// <summary>
	/// Provides a implementation for <see cref="IDateTimeToStringFormatter"/> which Formats the given DateTime to a Date with Time.
	/// </summary>
	public class DateTimeToHourFormatter : IDateTimeToStringFormatter
	{
		public DateTimeToHourFormatter(ILocalizationProvider localizationProvider)
		{
			if (localizationProvider == null)
				throw new ArgumentNullException(nameof(localizationProvider));
			DateLabelFormat = localizationProvider.Localize("DateTimeFormatter_HourLabelFormat");
			// Both formats come from localization resources, so an unknown key would change how
			// hours are shown.
			DateTitleFormat = localizationProvider.Localize("DateTimeFormatter_HourTitleFormat");
		}

		public string DateLabelFormat { get; }
		private string DateTitleFormat { get; }


		public string FormatDateTitle(DateTime dateTime)
		{
			return dateTime.ToString(DateTitleFormat);
		}
	}
	/// <summary>
	/// Provides a Service to Format the given DateTime to the different Monthnames
	/// </summary>
	public class DateTimeToMonthFormatter : IDateTimeToStringFormatter
	{
		public DateTimeToMonthFormatter()
		{
			// Fixed to the culture's abbreviated month name; the title still shows the full short
			// date.
			DateLabelFormat = "MMM";

		}

		public string DateLabelFormat { get; }

		public string FormatDateTitle(DateTime dateTime)
		{
			return dateTime.ToShortDateString();
		}
	}
}
