/*
 * An image cell for list views that adds two optional text labels, one of them colored by a string
 * value. Three bindable string properties feed these labels. Setting a property raises
 * OnPropertyChanged, which refreshes only the matching label. A new non-null binding context
 * refreshes the main text and its color. The base-class hooks are overridden to return this cell's
 * XAML elements, so the inherited DefaultImageCell logic works on them.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoadingCachedImage = FFImageLoading.Forms.CachedImage;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Default cell for <see cref="Xamarin.Forms.ListView"/>.
    /// Contains a image and additional two text labels with optional custom color.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultMoreInfoCell : DefaultImageCell
    {
        /// <summary>
        /// Default constructor to create a new <see cref="DefaultMoreInfoCell"/>.
        /// Initialize the component (<see cref="Xamarin.Forms.ViewCell"/>).
        /// </summary>
        public DefaultMoreInfoCell()
        {
            // This must run before any update method, because the label getters return fields that
            // InitializeComponent fills from the XAML.
            InitializeComponent();
        }

        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="MoreInfoText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreInfoProperty =
            BindableProperty.Create(
                "MoreInfo",
                typeof(string),
                typeof(DefaultMoreInfoCell),
                default(string),
                BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MoreInfoDetailText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreInfoDetailProperty =
            BindableProperty.Create(
                "MoreInfoDetail",
                typeof(string),
                typeof(DefaultMoreInfoCell),
                default(string),
                BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MoreInfoColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreInfoColorProperty =
            BindableProperty.Create(
                "MoreInfoColor",
                typeof(string),
                typeof(DefaultMoreInfoCell),
                default(string),
                BindingMode.OneWay);

        #endregion Bindable Properties

        #region Properties

        /// <summary>
        /// Text
        /// </summary>
        public string MoreInfoText
        {
            get { return (string)GetValue(MoreInfoProperty); }
            set { SetValue(MoreInfoProperty, value); }
        }

        /// <summary>
        /// Detail text
        /// </summary>
        public string MoreInfoDetailText
        {
            get { return (string)GetValue(MoreInfoDetailProperty); }
            set { SetValue(MoreInfoDetailProperty, value); }
        }

        /// <summary>
        /// Color for <see cref="MoreInfoText"/>
        /// </summary>
        public string MoreInfoColor
        {
            // The color is stored as a string and becomes a Color only when the label is updated.
            get { return (string)GetValue(MoreInfoColorProperty); }
            set { SetValue(MoreInfoColorProperty, value); }
        }

        #endregion Properties

        #region Overridden Methods

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // If the context becomes null, the labels keep their last text and color.
            if (BindingContext != null)
            {
                UpdateMoreInfoTextLabel();
                UpdateMoreInfoTextLabelTextColor();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Matching uses the registered names "MoreInfo", "MoreInfoDetail" and "MoreInfoColor",
            // so this first branch fires for MoreInfoText even though the CLR name differs. Any
            // other property only runs the base handler.
            if (propertyName == MoreInfoProperty.PropertyName)
            {
                UpdateMoreInfoTextLabel();
            }
            else if (propertyName == MoreInfoDetailProperty.PropertyName)
            {
                UpdateMoreInfoDetailTextLabel();
            }
            else if (propertyName == MoreInfoColorProperty.PropertyName)
            {
                UpdateMoreInfoTextLabelTextColor();
            }
        }

        /// <summary>
        /// These overrides give the inherited DefaultImageCell logic this cell's own detail label,
        /// text label, content view and cached image.
        /// </summary>
        protected override Label GetDetailLabel()
        {
            return MoreInfoCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return MoreInfoCellTextLabel;
        }

        protected override View GetContentView()
        {
            return MoreInfoCellContentView;
        }

        protected override FFImageLoadingCachedImage GetCachedImage()
        {
            return MoreInfoCellCachedImage;
        }

        #endregion Overridden Methods

        #region Methods

        /// <summary>
        /// These getters are virtual so a derived cell can redirect the updates to other labels,
        /// because every update here goes through them rather than the fields.
        /// </summary>
        protected virtual Label GetMoreInfoTextLabel()
        {
            return MoreInfoTextLabel;
        }

        protected virtual Label GetMoreInfoDetailTextLabel()
        {
            return MoreInfoDetailTextLabel;
        }

        void UpdateMoreInfoTextLabel()
        {
            GetMoreInfoTextLabel().Text = MoreInfoText;
            // Null or whitespace hides the label. For example, "  " is still assigned as Text, but
            // IsVisible becomes false, so no blank row shows.
            GetMoreInfoTextLabel().IsVisible = !string.IsNullOrWhiteSpace(MoreInfoText);
        }

        void UpdateMoreInfoTextLabelTextColor()
        {
            // StringToColorConverter decides what a null or unparseable string turns into.
            GetMoreInfoTextLabel().TextColor = StringToColorConverter.ConvertStringToColor(MoreInfoColor);
        }

        void UpdateMoreInfoDetailTextLabel()
        {
            GetMoreInfoDetailTextLabel().Text = MoreInfoDetailText;
            // The detail label follows the same rule, so its text is assigned but the label is
            // hidden when the detail is null or whitespace.
            GetMoreInfoDetailTextLabel().IsVisible = !string.IsNullOrWhiteSpace(MoreInfoDetailText);
        }

        #endregion Methods
    }
}
