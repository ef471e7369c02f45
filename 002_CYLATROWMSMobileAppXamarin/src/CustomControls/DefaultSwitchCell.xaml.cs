/*
 * A list cell that extends the image cell with a switch. The bindable SwitchOn value is copied
 * onto the XAML switch view whenever that property changes or a non-null binding context arrives.
 * The overrides supply the base class with this layout's own labels, content view and image.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DefaultSwitchCell : DefaultImageCell
  {
    /// <summary>
    /// Defaults to false, and its default binding mode is TwoWay, so a binding that sets no mode
    /// can write back to its source.
    /// </summary>
    public static readonly BindableProperty SwitchOnProperty = BindableProperty.Create("SwitchOn", typeof(bool), typeof(DefaultSwitchCell), false, BindingMode.TwoWay);

    public DefaultSwitchCell()
    {
      InitializeComponent();
    }

    public bool SwitchOn
    {
      get
      {
        return (bool)base.GetValue(SwitchOnProperty);
      }

      set
      {
        base.SetValue(SwitchOnProperty, value);
      }
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();

      // Skipped when the context is cleared, so the switch keeps its last shown state.
      if (BindingContext != null)
      {
        UpdateSwitchOn();
      }
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);
      // Only SwitchOn changes reach the switch view; other property changes pass through to the
      // base class alone.
      if (propertyName == SwitchOnProperty.PropertyName)
      {
        UpdateSwitchOn();
      }
    }

    /// <summary>
    /// The base class asks for its elements through these overrides, so each one returns the
    /// matching element named in this cell's XAML.
    /// </summary>
    protected override Label GetDetailLabel()
    {
      return SwitchCellDetailLabel;
    }
    protected override Label GetTextLabel()
    {
      return SwitchCellTextLabel;
    }
    protected override Label GetErrorLabel()
    {
      return SwitchCellErrorLabel;
    }
    protected override View GetContentView()
    {
      return SwitchCellContentView;
    }
    protected override CachedImage GetCachedImage()
    {
      return SwitchCellCachedImage;
    }

    private void UpdateSwitchOn()
    {
      SwitchView.IsToggled = SwitchOn;
    }
  }
}
