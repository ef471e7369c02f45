/*
 * Mirrors three bindable properties onto named child elements of the cell: the image source and
 * width go to a cached image, and a flag sets the Edit element's visibility. Each property is
 * pushed when it changes, and all three are pushed together when a non-null binding context
 * arrives, so values set before binding are applied too. The label, content and image getters hand
 * those elements to the base type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DefaultImageCell
	{
		#region Bindable Properties

		/// <summary>
		/// The image source property.
		/// </summary>
		public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(DefaultImageCell), null, BindingMode.OneWay);

		/// <summary>
		/// The image width request property.
		/// </summary>
		public static readonly BindableProperty ImageWidthRequestProperty = BindableProperty.Create(nameof(ImageWidthRequest), typeof(double), typeof(DefaultImageCell), 50.0, BindingMode.OneWay);

		/// <summary>
		/// The edit visible property.
		/// </summary>
		public static readonly BindableProperty EditVisibleProperty = BindableProperty.Create(nameof(EditVisible), typeof(bool), typeof(DefaultImageCell), false, BindingMode.OneWay);

		#endregion

		#region Public Properties

		/// <summary>
		/// The image source.
		/// </summary>
		public ImageSource ImageSource
		{
			get => (ImageSource)GetValue(ImageSourceProperty);
			set => SetValue(ImageSourceProperty, value);
		}

		/// <summary>
		/// The requested image width.
		/// </summary>
		public double ImageWidthRequest
		{
			get => (double)GetValue(ImageWidthRequestProperty);
			set => SetValue(ImageWidthRequestProperty, value);
		}

		public bool EditVisible
		{
			get => (bool)GetValue(EditVisibleProperty);
			set => SetValue(EditVisibleProperty, value);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the element tree from the compiled XAML; the Update methods and getters below
		/// return elements created there.
		/// </summary>
		public DefaultImageCell()
		{
			InitializeComponent();
		}

		#endregion

		#region Overrides

		/// <inheritdoc />
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A null context skips the update and leaves the image and Edit element as they were;
			// single property changes still arrive through OnPropertyChanged.
			if (BindingContext == null)
				return;

			UpdateImageSource();
			UpdateImageWidthRequest();
			UpdateEditVisible();
		}

		/// <inheritdoc />
		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// Only the changed property is pushed; any other property name passes through with no
			// update.
			if (propertyName == ImageSourceProperty.PropertyName)
			{
				UpdateImageSource();
			}
			else if (propertyName == ImageWidthRequestProperty.PropertyName)
			{
				UpdateImageWidthRequest();
			}
			else if (propertyName == EditVisibleProperty.PropertyName)
			{
				UpdateEditVisible();
			}
		}

		/// <inheritdoc />
		protected override Label GetDetailLabel()
		{
			return ImageDetailLabel;
		}

		/// <inheritdoc />
		protected override Label GetTextLabel()
		{
			return ImageTextLabel;
		}

		/// <inheritdoc />
		protected override Label GetErrorLabel()
		{
			return ImageErrorLabel;
		}

		/// <inheritdoc />
		protected override View GetContentView()
		{
			return ImageContentView;
		}

		/// <summary>
		/// Virtual so a derived cell can point the image updates at another CachedImage.
		/// </summary>
		protected virtual FFImageLoading.Forms.CachedImage GetCachedImage()
		{
			return CachedImage;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the cached image again for each assignment, so an override of GetCachedImage
		/// should return the same instance each time.
		/// </summary>
		private void UpdateImageSource()
		{
			GetCachedImage().Source = ImageSource;
			// A null source hides the image rather than leaving an empty slot; setting ImageSource
			// back to null makes it invisible again.
			GetCachedImage().IsVisible = ImageSource != null;
		}

		private void UpdateImageWidthRequest()
		{
			GetCachedImage().WidthRequest = ImageWidthRequest;
		}

		private void UpdateEditVisible()
		{
			Edit.IsVisible = EditVisible;
		}

		#endregion
	}
}
