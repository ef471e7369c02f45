/*
 * Copies the cell's bindable properties onto its text, detail and error labels and onto its
 * content view, and runs Command on tap. Each property except Command has its own Update method.
 * OnPropertyChanged calls the one that matches the changed property, and OnBindingContextChanged
 * calls all seven in a row. Every Update method looks up its element through a Get* call each time
 * instead of caching it, so an override is used from the very first update.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Default cell for <see cref="Xamarin.Forms.ListView"/> and <see cref="Xamarin.Forms.TableView"/>:
    /// a text, a detail and an error line. Subclasses bring their own layout and hand its elements
    /// to this class through the Get* methods.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTextCell : ViewCell
    {
        #region Bindable Properties

        /// <summary>
        /// The string properties default to null, which leaves the matching label empty.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(DefaultTextCell), default(string), BindingMode.OneWay);

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(DefaultTextCell), default(string), BindingMode.OneWay);

        public static readonly BindableProperty ErrorProperty = BindableProperty.Create(nameof(Error), typeof(string), typeof(DefaultTextCell), default(string), BindingMode.OneWay);

        /// <summary>
        /// Command has no Update method; it is read only when the cell is tapped.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DefaultTextCell), null, BindingMode.OneWay);

        /// <summary>
        /// Both line-break modes default to WordWrap, so long text runs over several lines instead
        /// of being cut.
        /// </summary>
        public static readonly BindableProperty TextLineBreakModeProperty = BindableProperty.Create(nameof(TextLineBreakMode), typeof(LineBreakMode), typeof(DefaultTextCell), LineBreakMode.WordWrap, BindingMode.OneWay);

        public static readonly BindableProperty DetailLineBreakModeProperty = BindableProperty.Create(nameof(DetailLineBreakMode), typeof(LineBreakMode), typeof(DefaultTextCell), LineBreakMode.WordWrap, BindingMode.OneWay);

        /// <summary>
        /// Applied to the element returned by GetContentView, not to the cell itself.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(DefaultTextCell), Color.Default, BindingMode.OneWay);

        /// <summary>
        /// Applied only to the text label, and only while that label has no AutomationId yet.
        /// </summary>
        public static readonly BindableProperty TextAutomationIdProperty = BindableProperty.Create(nameof(TextAutomationId), typeof(string), typeof(DefaultTextCell), default(string), BindingMode.OneWay);

        #endregion

        #region Public Properties

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        public string Error
        {
            get => (string)GetValue(ErrorProperty);
            set => SetValue(ErrorProperty, value);
        }

        /// <summary>
        /// Executed, without a parameter, when the cell is tapped.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public LineBreakMode TextLineBreakMode
        {
            get => (LineBreakMode)GetValue(TextLineBreakModeProperty);
            set => SetValue(TextLineBreakModeProperty, value);
        }

        public LineBreakMode DetailLineBreakMode
        {
            get => (LineBreakMode)GetValue(DetailLineBreakModeProperty);
            set => SetValue(DetailLineBreakModeProperty, value);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public string TextAutomationId
        {
            get => (string)GetValue(TextAutomationIdProperty);
            set => SetValue(TextAutomationIdProperty, value);
        }

        #endregion

        #region Constructors

        public DefaultTextCell()
        {
            // Builds the XAML layout, so TextLabel and the other default elements exist before any
            // Update method runs.
            InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Cells are reused for other items, so every value is pushed again; a null context
            // leaves the labels as they were.
            if (BindingContext == null)
                return;

            UpdateText();
            UpdateDetail();
            UpdateError();
            UpdateTextLineBreakMode();
            UpdateDetailLineBreakMode();
            UpdateBackgroundColor();
            UpdateTextAutomationId();
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The base runs first, then the change is dispatched by property name. A null name
            // matches no property, so nothing is updated. For example, setting Detail to "" runs
            // only UpdateDetail, which hides the detail label.
            base.OnPropertyChanged(propertyName);

            if (propertyName == TextProperty.PropertyName)
                UpdateText();
            else if (propertyName == DetailProperty.PropertyName)
                UpdateDetail();
            else if (propertyName == ErrorProperty.PropertyName)
                UpdateError();
            else if (propertyName == TextLineBreakModeProperty.PropertyName)
                UpdateTextLineBreakMode();
            else if (propertyName == DetailLineBreakModeProperty.PropertyName)
                UpdateDetailLineBreakMode();
            else if (propertyName == BackgroundColorProperty.PropertyName)
                UpdateBackgroundColor();
            else if (propertyName == TextAutomationIdProperty.PropertyName)
                UpdateTextAutomationId();
        }

        /// <inheritdoc />
        protected override void OnTapped()
        {
            base.OnTapped();

            // CanExecute is checked first so a command that cannot run is skipped; null is passed
            // both to the check and to Execute.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }

        #endregion

        #region Layout elements

        /// <summary>
        /// The defaults return the elements declared in this class's own XAML.
        /// </summary>
        protected virtual Label GetTextLabel()
        {
            return TextLabel;
        }

        protected virtual Label GetDetailLabel()
        {
            return DetailLabel;
        }

        protected virtual Label GetErrorLabel()
        {
            return ErrorLabel;
        }

        protected virtual View GetContentView()
        {
            return TextContentView;
        }

        #endregion

        #region Methods

        private void UpdateText()
        {
            GetTextLabel().Text = Text;
        }

        private void UpdateDetail()
        {
            // Empty lines are hidden, so a cell without detail or error takes no extra space.
            GetDetailLabel().Text = Detail;
            // Null or "" hides the line, but " " stays visible, because IsNullOrEmpty does not
            // treat whitespace as empty.
            GetDetailLabel().IsVisible = !string.IsNullOrEmpty(Detail);
        }

        private void UpdateError()
        {
            GetErrorLabel().Text = Error;
            GetErrorLabel().IsVisible = !string.IsNullOrEmpty(Error);
        }

        private void UpdateTextLineBreakMode()
        {
            GetTextLabel().LineBreakMode = TextLineBreakMode;
        }

        private void UpdateDetailLineBreakMode()
        {
            GetDetailLabel().LineBreakMode = DetailLineBreakMode;
        }

        private void UpdateBackgroundColor()
        {
            GetContentView().BackgroundColor = BackgroundColor;
        }

        private void UpdateTextAutomationId()
        {
            // AutomationId can be set only once on an element, so a later change is ignored.
            if (GetTextLabel().AutomationId == null)
            {
                // If TextAutomationId is still null here, the label stays at null, so a later
                // non-null value is still applied.
                GetTextLabel().AutomationId = TextAutomationId;
            }
        }

        #endregion
    }
}
