/*
 * Builds a XAML-defined keyboard view whose bindings resolve against a required view model, which
 * is also exposed as a read-only property.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MhdKeyboard : ContentView
    {
        public MhdKeyboard(MhdKeyboardViewModel viewModel)
        {
            // Null is rejected before the XAML loads, so ViewModel, set only here, is never null.
            this.ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            InitializeComponent();
            BindingContext = viewModel;
        }

        public MhdKeyboardViewModel ViewModel { get; }
    }
}
