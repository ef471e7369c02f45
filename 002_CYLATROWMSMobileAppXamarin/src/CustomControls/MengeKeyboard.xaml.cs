/*
 * Shows a keyboard view built from compiled XAML, binding it to the view model passed to the
 * constructor and exposing that view model to callers.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengeKeyboard : ContentView
    {
        public MengeKeyboard(MengeKeyboardViewModel viewModel)
        {
            // A null view model throws before any XAML is loaded.
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            
            InitializeComponent();
            
            BindingContext = viewModel;
        }
        
        public MengeKeyboardViewModel ViewModel { get; }
    }
}
