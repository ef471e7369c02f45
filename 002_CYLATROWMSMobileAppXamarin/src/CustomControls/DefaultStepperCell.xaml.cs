using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DefaultStepperCell : DefaultImageCell
  {
    /// <summary>
    /// TwoWay by default, so a view-model property bound to StepperValue also receives the values
    /// the user steps to.
    /// </summary>
    public static readonly BindableProperty StepperValueProperty = BindableProperty.Create("StepperValue", typeof(double), typeof(DefaultStepperCell), 0d, BindingMode.TwoWay);

    public static readonly BindableProperty StepperMinimumProperty = BindableProperty.Create("StepperMinimum", typeof(double), typeof(DefaultStepperCell), 0d, BindingMode.OneWay);

    public static readonly BindableProperty EnabledProperty = BindableProperty.Create("Enabled", typeof(bool), typeof(DefaultStepperCell), true, BindingMode.OneWay);

    private bool isUpdatingStepper;

    public DefaultStepperCell()
    {
      InitializeComponent();
    }

    public double StepperValue
    {
      get
      {
        return (double)base.GetValue(StepperValueProperty);
      }

      set
      {
        base.SetValue(StepperValueProperty, value);
      }
    }

    public double StepperMinimum
    {
      get
      {
        return (double)base.GetValue(StepperMinimumProperty);
      }

      set
      {
        base.SetValue(StepperMinimumProperty, value);
      }
    }

    /// <summary>
    /// Whether the stepper can be used; the texts stay as they are.
    /// </summary>
    public bool Enabled
    {
      get
      {
        return (bool)base.GetValue(EnabledProperty);
      }

      set
      {
        base.SetValue(EnabledProperty, value);
      }
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();

      // A null context leaves the stepper in its last state.
      if (BindingContext != null)
      {
        UpdateStepper();
        UpdateEnabled();
      }
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);
      if (propertyName == StepperValueProperty.PropertyName || propertyName == StepperMinimumProperty.PropertyName)
      {
        UpdateStepper();
      }
      else if (propertyName == EnabledProperty.PropertyName)
      {
        UpdateEnabled();
      }
    }

    /// <summary>
    /// These overrides give the base class this cell's own XAML elements.
    /// </summary>
    protected override Label GetDetailLabel()
    {
      return StepperCellDetailLabel;
    }
    protected override Label GetTextLabel()
    {
      return StepperCellTextLabel;
    }
    protected override Label GetErrorLabel()
    {
      return StepperCellErrorLabel;
    }
    protected override View GetContentView()
    {
      return StepperCellContentView;
    }
    protected override CachedImage GetCachedImage()
    {
      return StepperCellCachedImage;
    }

    /// <summary>
    /// The stepper keeps its value within the minimum; that adjustment is not written back, only
    /// the user's steps are.
    /// </summary>
    private void UpdateStepper()
    {
      isUpdatingStepper = true;
      StepperView.Minimum = StepperMinimum;
      StepperView.Value = StepperValue;
      isUpdatingStepper = false;
    }

    private void UpdateEnabled()
    {
      StepperView.IsEnabled = Enabled;
    }

    private void OnStepperValueChanged(object sender, ValueChangedEventArgs e)
    {
      if (!isUpdatingStepper)
      {
        StepperValue = e.NewValue;
      }
    }
  }
}
