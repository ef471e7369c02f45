/*
 * Shows a list cell that adds a check box to the image cell base and keeps that check box in step
 * with two bindable properties. Each change to either property, and each change to a non-null
 * binding context, pushes the current values onto the check box view defined in XAML. The
 * overridden getters give the base class this cell's own labels, content view and image.
 */
using FFImageLoading.Forms;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultCheckBoxCell : DefaultImageCell
    {
        #region Bindable properties

        /// <summary>
        /// Defaults to false and binds two-way unless a binding says otherwise.
        /// </summary>
        public static readonly BindableProperty CheckBoxOnProperty
            = BindableProperty.Create(
                nameof(CheckBoxOn),
                typeof(bool),
                typeof(DefaultCheckBoxCell),
                false,
                BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null, so an update before any value is set assigns null, which leaves the
        /// view open to a later non-null id.
        /// </summary>
        public static readonly BindableProperty CheckBoxAutomationIdProperty
            = BindableProperty.Create(
                nameof(CheckBoxAutomationId),
                typeof(string),
                typeof(DefaultCheckBoxCell),
                default(string),
                BindingMode.OneWay);

        #endregion

        #region Constructors

        public DefaultCheckBoxCell()
        {
            // Must run before any update or getter, since it creates CheckBoxView and the labels
            // they use.
            InitializeComponent();
        }

        #endregion

        #region Private members

        private void UpdateCheckBoxOn()
        {
            // Copies the property onto the view in one direction; nothing here reads the view's
            // state back.
            CheckBoxView.IsChecked = CheckBoxOn;
        }

        private void UpdateCheckBoxAutomationId()
        {
            // Once a non-null id is on the view, later values of CheckBoxAutomationId are ignored.
            if (CheckBoxView.AutomationId == null)
            {
                // Only use CheckBoxAutomationId if there isn't already an AutomationId
                CheckBoxView.AutomationId = CheckBoxAutomationId;
            }
        }

        #endregion

        #region Public properties

        public bool CheckBoxOn
        {
            get { return (bool)GetValue(CheckBoxOnProperty); }
            set { SetValue(CheckBoxOnProperty, value); }
        }

        public string CheckBoxAutomationId
        {
            get { return (string)GetValue(CheckBoxAutomationIdProperty); }
            set { SetValue(CheckBoxAutomationIdProperty, value); }
        }

        #endregion

        #region Overridden methods

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Skipped for a null context, so clearing the context leaves the check box as it was.
            if (BindingContext != null)
            {
                UpdateCheckBoxOn();
                UpdateCheckBoxAutomationId();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Routes each property change by name to its updater; other names reach only the base
            // class.
            if (propertyName == CheckBoxOnProperty.PropertyName)
            {
                UpdateCheckBoxOn();
            }
            else if (propertyName == CheckBoxAutomationIdProperty.PropertyName)
            {
                UpdateCheckBoxAutomationId();
            }
        }

        /// <summary>
        /// These overrides hand the base class the elements of this cell's own XAML layout.
        /// </summary>
        protected override Label GetDetailLabel()
        {
            return CheckBoxCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return CheckBoxCellTextLabel;
        }

        protected override Label GetErrorLabel()
        {
            return CheckBoxCellErrorLabel;
        }

        protected override View GetContentView()
        {
            return CheckBoxCellContentView;
        }

        protected override CachedImage GetCachedImage()
        {
            return CheckBoxCellCachedImage;
        }

        #endregion
    }
}
