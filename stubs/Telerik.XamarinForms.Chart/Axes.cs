// Stand-in for the chart axes of Telerik.XamarinForms.Chart (Telerik UI for Xamarin): they keep
// the ranges, steps and formats the app sets or binds. No rendering.
using System;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public abstract class Axis : BindableObject
    {
        public AxisLabelFitMode LabelFitMode { get; set; }
    }

    public abstract class CartesianAxis : Axis
    {
    }

    public class CategoricalAxis : CartesianAxis
    {
    }

    public class NumericalAxis : CartesianAxis
    {
        public double Minimum { get; set; }

        public double MajorStep { get; set; }
    }

    public class DateTimeContinuousAxis : CartesianAxis
    {
        public static readonly BindableProperty LabelFormatProperty =
            BindableProperty.Create(nameof(LabelFormat), typeof(string), typeof(DateTimeContinuousAxis));

        public string LabelFormat
        {
            get => (string)GetValue(LabelFormatProperty);
            set => SetValue(LabelFormatProperty, value);
        }

        public TimeInterval MajorStepUnit { get; set; }

        public AxisPlotMode PlotMode { get; set; }

        public DateTime Minimum { get; set; }

        public DateTime Maximum { get; set; }
    }
}
