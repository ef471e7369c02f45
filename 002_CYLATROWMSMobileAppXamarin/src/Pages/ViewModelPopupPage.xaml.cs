/*
 * Popup page that holds a view model as its binding context and disposes the previous one whenever
 * it is replaced or the page is disposed. It tells the view model when the popup disappears, and
 * treats a tap on the background as a disappearance before the popup's default handling.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable S2953 // "Dispose" methods should call "SuppressFinalize"

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViewModelPopupPage : PopupPage, IViewModelContainer, IDisposable
    {
        public ViewModelPopupPage()
        {
            InitializeComponent();
        }

        ~ViewModelPopupPage()
        {
            Dispose(false);
        }

        public BaseViewModel CoreViewModel
        {
            get
            {
                return (BaseViewModel)BindingContext;
            }
            set
            {
                CoreViewModel?.Dispose();
                BindingContext = value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only explicit disposal clears the view model, which disposes it; the finalizer path does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CoreViewModel = null;
            }
        }

        protected override void OnDisappearing()
        {
            CoreViewModel?.OnDisappearing();
            base.OnDisappearing();
        }

        protected override bool OnBackgroundClicked()
        {
            OnDisappearing();
            return base.OnBackgroundClicked();
        }
    }
}
