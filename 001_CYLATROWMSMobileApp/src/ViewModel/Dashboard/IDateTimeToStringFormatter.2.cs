/*
 * Exposes a DateLabelFormat string and turns a DateTime into text through FormatDateTitle.
 */
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public interface IDateTimeToStringFormatter
    {
        string DateLabelFormat { get; }
        string FormatDateTitle(DateTime dateTime);
    }
}
