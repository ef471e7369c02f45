/*
 * Builds the article-picking view: after the XAML loads, it attaches an on-demand
 * quantity-confirmation controller to MainGrid and gives the slide view its two templates. Each
 * new binding context passes its quantity-confirmation model to that controller.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class PickArtikelContent : ContentView
    {
        readonly OnDemandViewController< MengenBestaetigungViewModel > mengenBestaetigungOnDemandViewController;

        public PickArtikelContent()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because MainGrid and the resources exist only
            // after the XAML is loaded.
            mengenBestaetigungOnDemandViewController =
                OnDemandViewController< MengenBestaetigungViewModel >.CreateMengenBestaetigungController( MainGrid );

            // The image template is passed before the details template.
            this.SlideView.ItemTemplateSelector = new SlideDataTemplateSelector( new[]
            {
                ( DataTemplate )this.Resources[ "ArtikelImage" ],
                ( DataTemplate )this.Resources[ "PickDetails" ]
            } );
        }

        public void UpdateWidtDependentLayout( Boolean isPhone )
        {
            this.ProgressText.IsVisible = !isPhone;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null context, or one that is not an IPickArtikelViewModel, sets the controller's
            // ViewModel to null.
            mengenBestaetigungOnDemandViewController.ViewModel =
                ( this.BindingContext as IPickArtikelViewModel )?.MengenBestaetigung;
        }
    }
}
