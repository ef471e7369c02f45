/*
 * Sets up the Xamarin.Forms application object, which also acts as the consumer handed to a
 * Core.MobileClient. The constructor sets an Android keyboard option, loads the XAML, stores an
 * overlay template resource, installs a placeholder main page and only then creates the client
 * with this instance. The public methods expose a shared ServiceProvider, register presenter
 * services, set the culture and map string page keys to page types. The serviceProvider field is
 * filled only by GetServiceProvider, so RegisterServices and InitializeCultureInfo need that call
 * first or they fail with a NullReferenceException. Application lifecycle events are passed
 * straight on to the client.
 */
using CYLATRO.WMS.MobileApp.Domain;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public partial class App : Application, Core.IMobileClientConsumer
    {
        public App()
        {
            // On Android AppCompat, passing false means the soft keyboard is not kept open when
            // the app comes back from the background.
            global::Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat.Application.ShouldPreserveKeyboardOnResume(this.On<global::Xamarin.Forms.PlatformConfiguration.Android>(), false);

            // The XAML is loaded before Resources is written, so the overlay template entry goes
            // into the dictionary the XAML produced.
            InitializeComponent();
            // Pages can look the template up by the string key "OverlayTemplate".
            Resources["OverlayTemplate"] = CreateOverlayPageTemplate();
            // MainPage must be set before the client is created, and NavigationPage is still null
            // here, so this installs the placeholder page.
            InitializeMainPage();
            // The client is created last and receives this App as its consumer. The lifecycle
            // overrides below dereference this field.
            mobileClient = new Core.MobileClient(this);
        }

        /// <summary>
        /// Null until the constructor's last step; OnStart, OnSleep, OnResume and
        /// InitializeCultureInfo all call through it.
        /// </summary>
        Core.MobileClient mobileClient;
        /// <summary>
        /// Lazily set by GetServiceProvider and null before that. RegisterServices and
        /// InitializeCultureInfo read it directly without checking.
        /// </summary>
        ServiceProvider serviceProvider;

        /// <summary>
        /// InitializeMainPage installs a placeholder page only while this is null.
        /// </summary>
        public NavigationPage NavigationPage { get; set; }
        public MasterDetailPage MasterDetailPage { get; set; }

        /// <summary>
        /// Returns the same provider on every call and also caches it in the field the other
        /// methods read.
        /// </summary>
        public Core.IServiceProvider GetServiceProvider()
        {
            // The first call stores ServiceProvider.Instance in the field, and later calls return
            // the stored value. A null Instance would be looked up again on the next call.
            return serviceProvider ?? (serviceProvider = ServiceProvider.Instance);
        }
        /// <summary>
        /// Precondition: GetServiceProvider has already run; otherwise serviceProvider is null and
        /// the first Register call throws.
        /// </summary>
        public void RegisterServices()
        {
            // Registers a factory that returns this App, so resolving the App type gives the
            // running instance instead of a new one.
            serviceProvider.Register(() => this);

            // Register Core Services
            serviceProvider.Register<Core.IAlertPresenter, AlertPresenter>();
            // Each line maps a Core presenter interface to the Xamarin-side implementation that
            // resolves it.
            serviceProvider.Register<Core.IPopupPresenter, PopupPresenter>();
            serviceProvider.Register<Core.IActionSheetPresenter, ActionSheetPresenter>();
            serviceProvider.Register<Core.IViewModelContainerPresenter, ViewModelContainerPresenter>();
        }
        /// <summary>
        /// Needs both serviceProvider and mobileClient to be set, so it must follow
        /// GetServiceProvider and the constructor.
        /// </summary>
        public void InitializeCultureInfo()
        {
            // Only iOS and Android read and apply the device culture. On any other platform the
            // client's culture is left unchanged.
            if (Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "Android")
            {
                // If no ILocalize is registered, the null-conditional call yields a null culture
                // instead of throwing.
                var culture = serviceProvider.GetInstanceOrNull<ILocalize>()?.GetCurrentCultureInfo();
                // Resolves ILocalize again and applies the culture it just reported. Without an
                // ILocalize the call is skipped.
                serviceProvider.GetInstanceOrNull<ILocalize>()?.SetLocale(culture);
                // Runs even when culture is null, so the client can receive a null culture when
                // ILocalize is missing.
                mobileClient.SetCurrentCultureInfo(culture);
            }
        }
        /// <summary>
        /// Registers each screen under a string key so that pages can be created by name through
        /// the mapper.
        /// </summary>
        public void RegisterPages(Domain.IPageMapper pageMapper)
        {
            // A null mapper returns without registering anything.
            if (pageMapper == null) return;

            // Keys follow an "Area.Step" pattern and must match the strings used when a page is
            // requested. Changing a key here breaks lookups that use the old string.
            pageMapper.RegisterPage("Startup.EnterMobileServer", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup.EnterMobileServerPage));
            pageMapper.RegisterPage("Startup.Login", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup.LoginPage));
            pageMapper.RegisterPage("Dashboard", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard.DashboardPage));
            pageMapper.RegisterPage("SelectDashboardWidgetPosition", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard.SelectDashboardWidgetPosition));
            pageMapper.RegisterPage("Workflowpage", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.WorkflowPage));
            pageMapper.RegisterPage("Settings.Overview", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.SettingsPage));
            pageMapper.RegisterPage("Settings.Sounds", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.SoundsPage));
            pageMapper.RegisterPage("Settings.Input", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.InputSettingsPage));
            pageMapper.RegisterPage("Settings.MengenEingabeLayout", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.MengenEingabeLayoutSettingsPage));
            pageMapper.RegisterPage("Settings.MobileServerList", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.MobileServerListPage));
            pageMapper.RegisterPage("Settings.EnterMobileServer", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.EnterMobileServerPage));
            pageMapper.RegisterPage("Settings.BluetoothScanner", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.BluetoothScannerPage));
            pageMapper.RegisterPage("Settings.Log", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.LogPage));
            pageMapper.RegisterPage("Settings.Dashboard", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings.DashboardPage));
            pageMapper.RegisterPage("Wareneingang.SelectBestellungOrLieferant", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang.SelectBestellungOrLieferantPage));
            pageMapper.RegisterPage("Wareneingang.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang.SelectArtikelPage));
            pageMapper.RegisterPage("Wareneingang.EnterSeriennummern", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang.EnterSeriennummernPage));
            pageMapper.RegisterPage("Wareneingang.SelectLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Wareneingang.Einkaufspreis", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang.Einkaufspreis));
            pageMapper.RegisterPage("FreierWareneingang.SelectLieferant", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang.SelectLieferantPage));
            pageMapper.RegisterPage("FreierWareneingang.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang.SelectArtikelPage));
            pageMapper.RegisterPage("Plusbuchung.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung.SelectArtikelPage));
            pageMapper.RegisterPage("Plusbuchung.SelectLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Minusbuchung.SelectLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Minusbuchung.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung.SelectArtikelPage));
            pageMapper.RegisterPage("Umlagerung.SelectQuellLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung.SelectQuellLagerPlatzPage));
            pageMapper.RegisterPage("Umlagerung.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung.SelectArtikelPage));
            pageMapper.RegisterPage("Umlagerung.SelectZielLagerPlatzForArtikelList", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung.SelectZielLagerPlatzForArtikelListPage));
            pageMapper.RegisterPage("Einlagerung.SelectWarenEingangsPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung.SelectWarenEingangsPlatzPage));
            pageMapper.RegisterPage("Einlagerung.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung.SelectArtikelPage));
            pageMapper.RegisterPage("Einlagerung.SelectZielLagerPlatzForArtikelList", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung.SelectZielLagerPlatzForArtikelListPage));
            pageMapper.RegisterPage("Einlagerung.SelectZielLagerPlatzForKomplettenPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung.SelectZielLagerPlatzForKomplettenPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectUmlagerungsPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectUmlagerungsPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectQuellLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectQuellLagerPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectArtikelForUmlagerungsPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectArtikelForUmlagerungsPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectArtikelForZielPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectArtikelForZielPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectZielLagerPlatzForArtikelList", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectZielLagerPlatzForArtikelListPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectLager", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung.SelectLagerPage));
            pageMapper.RegisterPage("Sammelkommissionierung.SelectPickliste", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung.SelectPicklistePage));
            pageMapper.RegisterPage("Sammelkommissionierung.CreatePickliste", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung.CreatePicklistePage));
            // Both this key and RollendeKommissionierung.PickArtikel map to the shared
            // Kommissionierung.PickArtikelPage type, so one page class serves both picking flows.
            pageMapper.RegisterPage("Sammelkommissionierung.PickArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung.PickArtikelPage));
            // PicklisteOverviewPage is registered under three keys: this one,
            // RollendeKommissionierung.PicklisteOverview and Nachschub.Overview.
            pageMapper.RegisterPage("Sammelkommissionierung.PicklisteOverview", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung.PicklisteOverviewPage));
            pageMapper.RegisterPage("BoxenFuellen.SelectPickliste", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen.SelectPicklistePage));
            pageMapper.RegisterPage("BoxenFuellen.FillBoxes", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen.FillBoxesPage));
            pageMapper.RegisterPage("RollendeKommissionierung.SelectPickwagen", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.SelectPickwagenPage));
            pageMapper.RegisterPage("RollendeKommissionierung.CreatePickliste", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.CreatePicklistePage));
            pageMapper.RegisterPage("RollendeKommissionierung.PickArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung.PickArtikelPage));
            pageMapper.RegisterPage("RollendeKommissionierung.SelectBox", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.SelectBoxPage));
            pageMapper.RegisterPage("RollendeKommissionierung.PicklisteOverview", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung.PicklisteOverviewPage));
            pageMapper.RegisterPage("RollendeKommissionierung.Boxen", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.BoxenPage));
            pageMapper.RegisterPage("RollendeKommissionierung.BoxenUmpacken", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.BoxenUmpackenPage));
            pageMapper.RegisterPage("Info.Search", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.SearchPage));
            pageMapper.RegisterPage("Info.Artikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.ArtikelPage));
            pageMapper.RegisterPage("Info.LagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.LagerPlatzPage));
            pageMapper.RegisterPage("Info.BoxPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.BoxPlatzPage));
            pageMapper.RegisterPage("Info.Image", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.ImagePage));
            pageMapper.RegisterPage("Info.ArtikelImage", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.ArtikelImagePage));
            pageMapper.RegisterPage("Info.ChangeArtikelDetail", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Info.ChangeArtikelDetail));
            pageMapper.RegisterPage("Inventur.SelectInventur", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur.SelectInventurPage));
            pageMapper.RegisterPage("Inventur.SelectLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Inventur.CountArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur.CountArtikelPage));
            pageMapper.RegisterPage("Artikelzustand.SelectLagerPlatz", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Artikelzustand.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand.SelectArtikelPage));
            pageMapper.RegisterPage("Artikelzustand.SelectZustand", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand.SelectZustandPage));
            pageMapper.RegisterPage("Artikelzustand.EnterSeriennummern", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand.EnterSeriennummernPage));
            pageMapper.RegisterPage("Nachschub.SelectNachschubtype", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub.SelectNachschubTypePage));
            // The key says SelectArtikel but maps to SelectNachschubModePage, so a request for
            // "Nachschub.SelectArtikel" opens that mode page.
            pageMapper.RegisterPage("Nachschub.SelectArtikel", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub.SelectNachschubModePage));
            // Nachschub reuses the Kommissionierung overview page rather than a page type of its
            // own.
            pageMapper.RegisterPage("Nachschub.Overview", typeof(CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung.PicklisteOverviewPage));
        }

        /// <summary>
        /// Forwards the start event to the client. It depends on the constructor having created
        /// mobileClient.
        /// </summary>
        protected override void OnStart()
        {
            mobileClient.OnStart();
        }

        /// <summary>
        /// Forwards the sleep event to the client unchanged.
        /// </summary>
        protected override void OnSleep()
        {
            mobileClient.OnSleep();
        }

        /// <summary>
        /// Forwards the resume event to the client.
        /// </summary>
        protected override void OnResume()
        {
            mobileClient.OnResume();
        }
        /// <summary>
        /// Replaces MainPage only while no NavigationPage is set. Once a NavigationPage exists,
        /// calling this again leaves MainPage as it is.
        /// </summary>
        void InitializeMainPage()
        {
            if (NavigationPage == null)
            {
                // An empty ContentPage satisfies the need for a MainPage during construction until
                // a real page is shown.
                MainPage = new ContentPage();
            }
        }
    }
}
