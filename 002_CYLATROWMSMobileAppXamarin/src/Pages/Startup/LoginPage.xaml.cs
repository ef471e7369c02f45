/*
 * Login page code-behind that builds the compiled XAML layout and moves focus to the password
 * entry once a username is selected.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ViewModelContentPage
    {
        public LoginPage()
        {
            // Creates the named controls, including PasswordEntry.
            InitializeComponent();
        }

        private void Username_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            PasswordEntry.Focus();
        }
    }
}
