using System;
using System.Reflection;

namespace CYLATRO.WMS.MobileApp.Core
{
	/// <summary>
	/// Haupt Controller der die CYLATRO.WMS.MobileApp steuert; Es werden die ersten
	/// Logik Controller gestartet und der CYLATRO.WMS.MobileApp.Core wird initialisiert.
	/// </summary>
	public class MobileClient
	{
		#region Dependent properties

		/// <summary>
		/// The host-side counterpart that supplies the container, the culture setup, its own
		/// registrations and the page registration. It is set once in the constructor and is never
		/// null afterwards.
		/// </summary>
		private readonly IMobileClientConsumer consumer;
		/// <summary>
		/// The container taken from the consumer in Initialize. Every member except the constructor
		/// resolves through it, so they all assume Initialize has already run.
		/// </summary>
		private IServiceProvider serviceProvider;
		/// <summary>
		/// Resolved once, near the end of Initialize, after the data services for the current
		/// server have been registered. OnStart, OnSleep, OnResume and Stop forward to it, and
		/// nothing else reassigns it.
		/// </summary>
		private IApplicationController applicationController;

		#endregion Dependent properties

		#region Constructor

		/// <summary>
		/// All setup runs synchronously in the constructor. When it returns, every registration is
		/// in place and the pages are registered with the navigation service, but nothing is
		/// started until the host calls OnStart.
		/// </summary>
		public MobileClient(IMobileClientConsumer consumer)
		{
			// The null check has to come before Initialize, because Initialize calls the consumer
			// right away. A null consumer therefore fails here with ArgumentNullException instead
			// of a NullReferenceException deeper in the setup.
			this.consumer = consumer ?? throw new ArgumentNullException(nameof(consumer));
			this.Initialize();
		}

		#endregion Constructor

		#region Public methods

		/// <summary>
		/// The host calls this at start. It logs, lets the consumer set up culture, starts
		/// Bluetooth, produces the authorization controller and only then starts the application
		/// controller.
		/// </summary>
		public void OnStart()
		{
			// The null-conditional call means logging is skipped when the container yields null
			// for ILogger.
			this.serviceProvider.GetInstance<Logging.ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(this.OnStart));

			// Culture setup runs before the Bluetooth service and the application controller are
			// started.
			this.consumer.InitializeCultureInfo();

			this.StartBluetoothService();

			// The result is discarded. The call only makes the container produce the authorization
			// controller before applicationController.Start runs, so whatever its construction
			// does has already happened when the application starts.
			this.serviceProvider.GetInstance<IAuthorizationController>();
			this.applicationController.Start();
		}

		/// <summary>
		/// Shuts down in this order: the application controller first, then Bluetooth, then the
		/// authorization domain.
		/// </summary>
		public void OnSleep()
		{
			this.applicationController.Sleep();
			this.SleepBluetoothService();

			// GetInstanceOrNull combined with the null-conditional call means nothing happens when
			// no authorization domain instance is available.
			this.serviceProvider.GetInstanceOrNull<Domain.IAuthorizationDomain>()?.OnSleep();
		}

		/// <summary>
		/// Uses the same order as OnSleep rather than the reverse: the application controller
		/// resumes before Bluetooth and the authorization domain.
		/// </summary>
		public void OnResume()
		{
			this.applicationController.Resume();
			this.ResumeBluetoothService();

			this.serviceProvider.GetInstanceOrNull<Domain.IAuthorizationDomain>()?.OnResume();
		}

		public void Stop()
		{
			// Only the application controller is stopped here. The Bluetooth service and the
			// authorization domain are not notified, and the handler subscribed in
			// StartObservingCurrentMobileServer stays attached.
			this.applicationController.Stop();
		}

		/// <summary>
		/// Pushes a new culture into the six localization services. Each one is resolved and
		/// updated only if its instance also implements ILocaleContainer; any other instance, or a
		/// null result, is skipped without error. The localization provider factory returns one
		/// captured instance, so its new Locale sticks. The other five factories construct a new
		/// object on each call, so whether the Locale set here is seen by later resolutions depends
		/// on how the container caches factory results.
		/// </summary>
		public void SetCurrentCultureInfo(System.Globalization.CultureInfo cultureInfo)
		{
			// The type pattern fails for null as well as for non-container implementations, so a
			// missing provider never throws here.
			if (this.serviceProvider.GetInstance<Localization.ILocalizationProvider>() is Localization.ILocaleContainer localizationProvider)
			{
				localizationProvider.Locale = cultureInfo;
			}
			if (this.serviceProvider.GetInstance<Localization.IDateTimeFormatter>() is Localization.ILocaleContainer dateTimeFormatter)
			{
				dateTimeFormatter.Locale = cultureInfo;
			}
			if (this.serviceProvider.GetInstance<Localization.IDateTimeParser>() is Localization.ILocaleContainer dateTimeParser)
			{
				dateTimeParser.Locale = cultureInfo;
			}
			// Menge formatter and parser are updated separately, because they are registered as
			// two independent instances.
			if (this.serviceProvider.GetInstance<Localization.IMengeFormatter>() is Localization.ILocaleContainer mengeFormatter)
			{
				mengeFormatter.Locale = cultureInfo;
			}
			if (this.serviceProvider.GetInstance<Localization.IMengeParser>() is Localization.ILocaleContainer mengeParser)
			{
				mengeParser.Locale = cultureInfo;
			}
			if (this.serviceProvider.GetInstance<Localization.ITextToSpeechFormatter>() is Localization.ILocaleContainer textToSpeechFormatter)
			{
				textToSpeechFormatter.Locale = cultureInfo;
			}
		}

		#endregion Public methods

		#region Administrative methods

		/// <summary>
		/// The order of steps matters. The container must exist before anything registers into it.
		/// The consumer's registrations come before the core ones. The server observation needs
		/// ISettingsData from RegisterServices and has to register the data services before
		/// IApplicationController is resolved. The navigation service is resolved last and handed
		/// to the consumer for page registration.
		/// </summary>
		private void Initialize()
		{
			// The consumer supplies the container. MobileClient only fills it and resolves from
			// it.
			this.serviceProvider = this.consumer.GetServiceProvider();
			// Registers the container under its own interface, so components can resolve it. The
			// lambda reads the field at resolve time, so it yields whatever container the field
			// holds then.
			this.serviceProvider.Register<IServiceProvider>(() => this.serviceProvider);

			// Consumer registrations are made before the core registrations below, so where both
			// register the same service type, the core ones are made later.
			this.consumer.RegisterServices();

			this.RegisterServices();
			// Must run after RegisterServices, because it resolves ISettingsData and registers the
			// server or local data services on which resolved components may depend.
			this.StartObservingCurrentMobileServer();

			// Resolved after the data services are registered. Resolving earlier would run before
			// IArtikelService and the other data interfaces were registered.
			this.applicationController = this.serviceProvider.GetInstance<IApplicationController>();

			var navigationService = this.serviceProvider.GetInstance<Domain.INavigationService>();

			// The consumer maps its pages into the navigation service. This is the last setup
			// step, after every service has been registered.
			this.consumer.RegisterPages(navigationService);
		}

		/// <summary>
		/// Fills the container with the HTTP layer, factories, controllers, domain objects, global
		/// services, server request objects, view model parameters, localization services,
		/// formatters and the AutoMapper instance. Only the localization provider and the mapper
		/// are built here. Everything else is a type mapping whose lifetime follows the container's
		/// Register semantics.
		/// </summary>
		private void RegisterServices()
		{
			// The HTTP stack: REST client, client handler factory and exception handler are mapped
			// to their implementations.
			this.serviceProvider.Register<Data.Providers.Server.IHttpRestClient, Data.Providers.Server.HttpRestClient>();
			this.serviceProvider.Register<Data.Providers.Server.IHttpClientHandlerFactory, Data.Providers.Server.HttpClientHandlerFactory>();
			this.serviceProvider.Register<Data.Providers.Server.IHttpClientExceptionHandler, Data.Providers.Server.HttpClientExceptionHandler>();

			// A registration with only a concrete type, resolved by the class itself rather than
			// by an interface.
			this.serviceProvider.Register<ProcessControllerFactory>();

			this.serviceProvider.Register<IDomainModelFactory, DomainModelFactory>();
			this.serviceProvider.Register<IViewModelFactory, ViewModelFactory>();

			// The user state view model and the user state model are registered side by side.
			this.serviceProvider.Register<ViewModel.Components.UserStateViewModel>();
			this.serviceProvider.Register<Model.Benutzer.IUserState, Model.Benutzer.UserState>();

			this.serviceProvider.Register<ViewModel.MenuViewModel>();

			// Mapped here but resolved in Initialize only after the data services exist.
			this.serviceProvider.Register<IApplicationController, ApplicationController>();

			this.serviceProvider.Register<IAuthorizationController, AuthorizationController>();

			this.serviceProvider.Register<Data.Providers.Server.IHttpClientFactory, Data.Providers.Server.HttpClientFactory>();

			//Controller
			this.serviceProvider.Register<Domain.StartupController>();
			// Workflow controllers are registered as concrete types, so callers must resolve them
			// by class. The same holds for the domain types that follow.
			this.serviceProvider.Register<Domain.DashboardController>();
			this.serviceProvider.Register<Domain.SettingsController>();
			this.serviceProvider.Register<Domain.Wareneingang.WareneingangController>();
			this.serviceProvider.Register<Domain.FreierWareneingang.FreierWareneingangController>();
			this.serviceProvider.Register<Domain.Plusbuchung.PlusbuchungController>();
			this.serviceProvider.Register<Domain.Minusbuchung.MinusbuchungController>();
			this.serviceProvider.Register<Domain.Sammelkommissionierung.SammelkommissionierungController>();
			this.serviceProvider.Register<Domain.BoxenFuellen.BoxenFuellenController>();
			this.serviceProvider.Register<Domain.RollendeKommissionierung.RollendeKommissionierungController>();
			this.serviceProvider.Register<Domain.Info.InfoController>();
			this.serviceProvider.Register<Domain.Inventur.InventurController>();
			this.serviceProvider.Register<Domain.Artikelzustand.ArtikelzustandController>();
			this.serviceProvider.Register<Domain.Umlagerung.UmlagerungController>();
			this.serviceProvider.Register<Domain.Einlagerung.EinlagerungController>();
			this.serviceProvider.Register<Domain.SammelUmlagerung.SammelUmlagerungController>();
			this.serviceProvider.Register<Domain.Nachschub.NachschubController>();

			//Domain
			this.serviceProvider.Register<Domain.Startup>();
			// Domain objects for each workflow. Most are concrete registrations; a few selection
			// and transfer steps are bound to interfaces.
			this.serviceProvider.Register<Domain.Dashboard>();
			this.serviceProvider.Register<Domain.SettingsDomain>();
			this.serviceProvider.Register<Domain.Wareneingang.Wareneingang>();
			this.serviceProvider.Register<Domain.FreierWareneingang.FreierWareneingang>();
			this.serviceProvider.Register<Domain.Plusbuchung.Plusbuchung>();
			this.serviceProvider.Register<Domain.Minusbuchung.Minusbuchung>();
			this.serviceProvider.Register<Domain.Sammelkommissionierung.Sammelkommissionierung>();
			this.serviceProvider.Register<Domain.BoxenFuellen.BoxenFuellen>();
			this.serviceProvider.Register<Domain.RollendeKommissionierung.RollendeKommissionierung>();
			this.serviceProvider.Register<Domain.Info.InfoDomain>();
			this.serviceProvider.Register<Domain.Wareneingang.ISelectArtikel, Domain.Wareneingang.SelectArtikel>();
			this.serviceProvider.Register<Domain.Wareneingang.ISelectBestellungOrLieferant, Domain.Wareneingang.SelectBestellungOrLieferant>();
			this.serviceProvider.Register<Domain.Wareneingang.ISelectLagerPlatz, Domain.Wareneingang.SelectLagerPlatz>();
			// Interface binding used by OnSleep and OnResume through GetInstanceOrNull.
			this.serviceProvider.Register<Domain.IAuthorizationDomain, Domain.AuthorizationDomain>();
			this.serviceProvider.Register<Domain.Inventur.InventurDomain>();
			this.serviceProvider.Register<Domain.Artikelzustand.ArtikelzustandDomain>();
			// Registered as a closed generic type, so only this exact type argument can be
			// resolved; other type arguments have no registration here.
			this.serviceProvider.Register<Domain.Umlagerung.Umlagerung<Model.WarenBuchung.WarenBuchungArtikelInfoWithArtikelKey>>();
			this.serviceProvider.Register<Domain.Einlagerung.Einlagerung>();
			this.serviceProvider.Register<Domain.SammelUmlagerung.SammelUmlagerung>();
			this.serviceProvider.Register<Domain.Nachschub.Nachschub>();
			// The two steps of the collective transfer, to the transfer place and to the target
			// place, are separate interface bindings.
			this.serviceProvider.Register<Domain.SammelUmlagerung.IUmlagerungAufUmlagerungsPlatz, Domain.SammelUmlagerung.UmlagerungAufUmlagerungsPlatz>();
			this.serviceProvider.Register<Domain.SammelUmlagerung.IUmlagerungAufZielPlatz, Domain.SammelUmlagerung.UmlagerungAufZielPlatz>();

			//Serivce (global)
			this.serviceProvider.Register<Service.ISettingsData, Service.SettingsData>();
			// The navigation service resolved in Initialize and passed to consumer.RegisterPages.
			this.serviceProvider.Register<Domain.INavigationService, NavigationService>();
			this.serviceProvider.Register<IAlertService, AlertService>();
			this.serviceProvider.Register<IPopupService, PopupService>();
			this.serviceProvider.Register<IActionSheetService, ActionSheetService>();
			// Together with the navigation service, the global UI services for alerts, popups,
			// action sheets and tracing context.
			this.serviceProvider.Register<Logging.ITracingContextProvider, Logging.TracingContextProvider>();

			//Services
			//--General
			this.serviceProvider.Register<Service.IMobileServerService, Service.MobileServerService>();

			//--RESTful server
			this.serviceProvider.Register<Data.Providers.Server.IHttpRestClient, Data.Providers.Server.HttpRestClient>();

			//--Localization
			this.serviceProvider.Register<Data.Providers.Local.IDataProvider, Data.Providers.Local.DataProvider>();

			//--Services
			//----Wareneingang
			this.serviceProvider.Register<Domain.Wareneingang.ISelectArtikel, Domain.Wareneingang.SelectArtikel>();
			// From here on, each server request is its own interface and implementation pair,
			// grouped by workflow.
			this.serviceProvider.Register<Service.Requests.Wareneingang.IOffenePositionenDerBestellungServiceRequest, Service.Requests.Wareneingang.OffenePositionenDerBestellungServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IOffenePositionenDerBestellungServiceRequestMitKeyword, Service.Requests.Wareneingang.OffenePositionenDerBestellungServiceRequestMitKeyword>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IOffeneBestellungenServiceRequest, Service.Requests.Wareneingang.OffeneBestellungenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.ILieferantenMitOffenenBestellungenServiceRequest, Service.Requests.Wareneingang.LieferantenMitOffenenBestellungenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.FreierWareneingang.ILieferantenServiceRequest, Service.Requests.FreierWareneingang.LieferantenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.IFindLieferantenArtikelServiceRequest, Service.Requests.FindLieferantenArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.ILagerPlatzServiceRequest, Service.Requests.LagerPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.ILagerPlatzMitBestandServiceRequest, Service.Requests.LagerPlatzMitBestandServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IOffenePositionenDesLieferantenServiceRequest, Service.Requests.Wareneingang.OffenePositionenDesLieferantenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IOffenePositionenDesLieferantenServiceRequestMitKeyword, Service.Requests.Wareneingang.OffenePositionenDesLieferantenServiceRequestMitKeyword>();
			this.serviceProvider.Register<Service.Requests.IImageServiceRequest, Service.Requests.ImageServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IEingelagerteArtikelDerBestellungServiceRequest, Service.Requests.Wareneingang.EingelagerteArtikelDerBestellungServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IEingelagerteArtikelDesLieferantenServiceRequest, Service.Requests.Wareneingang.EingelagerteArtikelDesLieferantenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.ILeerePlaetzeFuerArtikelServiceRequest, Service.Requests.Wareneingang.LeerePlaetzeFuerArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Wareneingang.IBelegtePlaetzeMitArtikelServiceRequest, Service.Requests.Wareneingang.BelegtePlaetzeMitArtikelServiceRequest>();
			// Closed generic interface, bound to the artikel model type only.
			this.serviceProvider.Register<Service.Requests.IFindArtikelByArtikelSpeicherServiceRequest<Model.Artikel.Artikel>, Service.Requests.FindArtikelByArtikelSpeicherServiceRequest>();

			//--Authorization
			this.serviceProvider.Register<Service.Requests.Authorization.IAuthorizationByTokenServiceRequest, Service.Requests.Authorization.AuthorizationByTokenServiceRequest>();
			// Login, logout, user listing and IP test requests go with the token authorization
			// request above.
			this.serviceProvider.Register<Service.Requests.Authorization.ILoginServiceRequest, Service.Requests.Authorization.LoginServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Authorization.ILogoutServiceRequest, Service.Requests.Authorization.LogoutServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Authorization.IFindAllBenutzerServiceRequest, Service.Requests.Authorization.FindAllBenutzerServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Authorization.ITestIpServiceRequest, Service.Requests.Authorization.TestIpServiceRequest>();

			//--Buchungen
			this.serviceProvider.Register<Service.Requests.Wareneingang.IEinlagerungServiceRequest, Service.Requests.Wareneingang.EinlagerungServiceRequest>();
			// Booking requests for goods receipt and for completing or finding open orders.
			this.serviceProvider.Register<Service.Requests.Wareneingang.IFreierWareneingangServiceRequest, Service.Requests.Wareneingang.FreierWareneingangServiceRequest>();
			this.serviceProvider.Register<Service.Requests.FreierWareneingang.ICompleteBestellungenServiceRequest, Service.Requests.FreierWareneingang.CompleteBestellungenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.FreierWareneingang.IFindOffeneBestellungenServiceRequest, Service.Requests.FreierWareneingang.FindOffeneBestellungenServiceRequest>();

			//--Bilder
			this.serviceProvider.Register<Service.IImageProvider, Service.ImageProvider>();

			//--User Service
			this.serviceProvider.Register<Service.Requests.Authorization.IBenutzerRechteServiceRequest, Service.Requests.Authorization.BenutzerRechteServiceRequest>();
			// The options and licence requests join the user rights request above as the user
			// service group.
			this.serviceProvider.Register<Service.Requests.Authorization.IOptionenServiceRequest, Service.Requests.Authorization.OptionenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Authorization.ILizenzenServiceRequest, Service.Requests.Authorization.LizenzenServiceRequest>();

			//Kommissionierung
			this.serviceProvider.Register<Service.Requests.Plusbuchung.IPlusbuchungServiceRequest, Service.Requests.Plusbuchung.PlusbuchungServiceRequest>();
			// Plus and minus booking requests are registered at the start of the commissioning
			// group.
			this.serviceProvider.Register<Service.Requests.Minusbuchung.IMinusbuchungServiceRequest, Service.Requests.Minusbuchung.MinusbuchungServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Sammelkommissionierung.IStartPicklisteServiceRequest, Service.Requests.Sammelkommissionierung.StartPicklisteServiceRequest>();
			// Sammelkommissionierung and RollendeKommissionierung use interfaces with the same
			// name in different namespaces. They are distinct service types, and each has its own
			// implementation.
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IStartPicklisteServiceRequest, Service.Requests.RollendeKommissionierung.StartPicklisteServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Sammelkommissionierung.IPickArtikelServiceRequest, Service.Requests.Sammelkommissionierung.PickArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IPickArtikelServiceRequest, Service.Requests.RollendeKommissionierung.PickArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Sammelkommissionierung.IGetPicklistenStatusOffenServiceRequest, Service.Requests.Sammelkommissionierung.GetPicklistenStatusOffenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.BoxenFuellen.IGetPicklistenStatusBoxenFertigServiceRequest, Service.Requests.BoxenFuellen.GetPicklistenStatusBoxenFertigServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IGetKommissionierwagenServiceRequest, Service.Requests.RollendeKommissionierung.GetKommissionierwagenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Sammelkommissionierung.IGetPicklistenVorlagenServiceRequest, Service.Requests.Sammelkommissionierung.GetPicklistenVorlagenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IGetPicklistenVorlagenServiceRequest, Service.Requests.RollendeKommissionierung.GetPicklistenVorlagenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Sammelkommissionierung.ICreatePicklisteServiceRequest, Service.Requests.Sammelkommissionierung.CreatePicklisteServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.ICreatePicklisteServiceRequest, Service.Requests.RollendeKommissionierung.CreatePicklisteServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IGetAllKommissionierwagenServiceRequest, Service.Requests.RollendeKommissionierung.GetAllKommissionierwagenServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Kommissionierung.IGetBoxenInfoForLagerPlatzServiceRequest, Service.Requests.Kommissionierung.GetBoxenInfoForLagerPlatzServiceRequest>();
			// Commissioning helper requests, also used across workflows: box info, deletion,
			// article-on-place lookups, template counts and pick details.
			this.serviceProvider.Register<Service.Requests.Kommissionierung.IDeleteWms2LightServiceRequest, Service.Requests.Kommissionierung.DeleteWms2LightServiceRequest>();
			this.serviceProvider.Register<Service.Requests.IGetAllArtikelAufWarenLagerPlatzServiceRequest, Service.Requests.GetAllArtikelAufWarenLagerPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, Service.Requests.GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Kommissionierung.IGetPicklistenVorlagenAnzahlServiceRequest, Service.Requests.Kommissionierung.GetPicklistenVorlagenAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Kommissionierung.IGetPickDetailsServiceRequest, Service.Requests.Kommissionierung.GetPickDetailsServiceRequest>();

			//--Inventur
			this.serviceProvider.Register<Service.Requests.Inventur.IGetInventurenServiceRequest, Service.Requests.Inventur.GetInventurenServiceRequest>();
			// Inventory requests cover listing, starting, place selection, saving counted articles
			// and marking counts.
			this.serviceProvider.Register<Service.Requests.Inventur.IGetInventurServiceRequest, Service.Requests.Inventur.GetInventurServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Inventur.IStartInventurServiceRequest, Service.Requests.Inventur.StartInventurServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Inventur.ISelectLagerPlatzServiceRequest, Service.Requests.Inventur.SelectLagerPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Inventur.ISaveArtikelServiceRequest, Service.Requests.Inventur.SaveArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Inventur.ISetInventurGezaehltServiceRequest, Service.Requests.Inventur.SetInventurGezaehltServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Inventur.IGetWarenLagerPlaetzeServiceRequest, Service.Requests.Inventur.GetWarenLagerPlaetzeServiceRequest>();

			//--Boxen füllen
			this.serviceProvider.Register<Service.Requests.BoxenFuellen.IStartBoxenFuellenServiceRequest, Service.Requests.BoxenFuellen.StartBoxenFuellenServiceRequest>();
			// The box-filling pair, one request to start and one to fill.
			this.serviceProvider.Register<Service.Requests.BoxenFuellen.IFuelleBoxServiceRequest, Service.Requests.BoxenFuellen.FuelleBoxServiceRequest>();

			//--Rollende Kommissionierung
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IBoxenTauschenServiceRequest, Service.Requests.RollendeKommissionierung.BoxenTauschenServiceRequest>();
			// The box-content lookup is general, while the first-box and second-box lookups are
			// specific to rolling commissioning.
			this.serviceProvider.Register<Service.Requests.IGetAllArtikelInBoxServiceRequest, Service.Requests.GetAllArtikelInBoxServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IGetAllArtikelInFirstBoxServiceRequest, Service.Requests.RollendeKommissionierung.GetAllArtikelInFirstBoxServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IGetAllArtikelInSecondBoxServiceRequest, Service.Requests.RollendeKommissionierung.GetAllArtikelInSecondBoxServiceRequest>();
			this.serviceProvider.Register<Service.Requests.RollendeKommissionierung.IBoxenUmpackenServiceRequest, Service.Requests.RollendeKommissionierung.BoxenUmpackenServiceRequest>();

			//--Artikelzustand
			this.serviceProvider.Register<Service.Requests.Artikelzustand.IChangeArtikelZustandServiceRequest, Service.Requests.Artikelzustand.ChangeArtikelZustandServiceRequest>();
			// Article condition lookups exist both with and without a keyword, plus the
			// condition-by-article request.
			this.serviceProvider.Register<Service.Requests.Artikelzustand.IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest, Service.Requests.Artikelzustand.FindArtikelWithZustandAufWarenLagerPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Artikelzustand.IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest, Service.Requests.Artikelzustand.FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Artikelzustand.IFindZustandByArtikel, Service.Requests.Artikelzustand.FindZustandByArtikel>();

			//--Umlagerung
			this.serviceProvider.Register<Service.Requests.Umlagerung.IGetAllUmlagerungsPlatzServiceRequest, Service.Requests.Umlagerung.GetAllUmlagerungsPlatzServiceRequest>();
			// The relocation requests distinguish article and place moves, each in a direct,
			// to-transfer-place and to-target-place form.
			this.serviceProvider.Register<Service.Requests.Umlagerung.IGetAllWarenEingangsPlatzServiceRequest, Service.Requests.Umlagerung.GetAllWarenEingangsPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IUmlagerungServiceRequest, Service.Requests.Umlagerung.UmlagerungServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IPlatzUmlagerungServiceRequest, Service.Requests.Umlagerung.PlatzUmlagerungServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IUmlagerungAufUmlagerungsPlatzServiceRequest, Service.Requests.Umlagerung.UmlagerungAufUmlagerungsPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest, Service.Requests.Umlagerung.PlatzUmlagerungAufUmlagerungsPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IUmlagerungAufZielPlatzServiceRequest, Service.Requests.Umlagerung.UmlagerungAufZielPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IPlatzUmlagerungAufZielPlatzServiceRequest, Service.Requests.Umlagerung.PlatzUmlagerungAufZielPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Umlagerung.IPlatzInLagerUmlagerungServiceRequest, Service.Requests.Umlagerung.PlatzInLagerUmlagerungServiceRequest>();

			//--Sammelumlagerung
			this.serviceProvider.Register<Service.Requests.SammelUmlagerung.IGetAllWarenLagerServiceRequest, Service.Requests.SammelUmlagerung.GetAllWarenLagerServiceRequest>();
			// The receiving-place and transfer-place lookups are registered in the general
			// Requests namespace, beside the warehouse listing.
			this.serviceProvider.Register<Service.Requests.IGetWarenEingangsPlatzServiceRequest, Service.Requests.GetWarenEingangsPlatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.IGetUmlagerungsPlatzServiceRequest, Service.Requests.GetUmlagerungsPlatzServiceRequest>();

			//--Informationen
			this.serviceProvider.Register<Service.Requests.Informationen.IFindAllWarenLagerPlatzByArtikel, Service.Requests.Informationen.FindAllWarenLagerPlatzByArtikel>();
			// Information requests: article details, box lookups by article, id and name, place by
			// id, default place changes and warehouse areas.
			this.serviceProvider.Register<Service.Requests.Informationen.IFindArtikelDetails, Service.Requests.Informationen.FindArtikelDetails>();
			this.serviceProvider.Register<Service.Requests.Informationen.IFindBoxByArtikel, Service.Requests.Informationen.FindBoxByArtikel>();
			this.serviceProvider.Register<Service.Requests.Informationen.IFindBoxById, Service.Requests.Informationen.FindBoxById>();
			this.serviceProvider.Register<Service.Requests.Informationen.IFindBoxByName, Service.Requests.Informationen.FindBoxByName>();
			this.serviceProvider.Register<Service.Requests.Informationen.IGetLagerPlatzById, Service.Requests.Informationen.GetLagerPlatzById>();
			this.serviceProvider.Register<Service.Requests.IFindArtikelByKeywordServiceListRequest, Service.Requests.FindArtikelByKeywordServiceListRequest>();
			this.serviceProvider.Register<Service.Requests.Informationen.IChangeArtikelDetails, Service.Requests.Informationen.ChangeArtikelDetails>();
			this.serviceProvider.Register<Service.Requests.Informationen.IGetVorgabeplatzByArtikelServiceRequest, Service.Requests.Informationen.GetVorgabeplatzByArtikelServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Informationen.IChangeVorgabeplatzServiceRequest, Service.Requests.Informationen.ChangeVorgabeplatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Informationen.IDeleteVorgabeplatzServiceRequest, Service.Requests.Informationen.DeleteVorgabeplatzServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Informationen.IGetWarenLagerBereichServiceRequest, Service.Requests.Informationen.GetWarenLagerBereichServiceRequest>();

			//--Workflows
			this.serviceProvider.Register<Service.Requests.IGetWorkflowsServiceRequest, Service.Requests.GetWorkflowsServiceRequest>();
			// The workflow requests list workflows and execute one.
			this.serviceProvider.Register<Service.Requests.IExecuteWorkflowServiceRequest, Service.Requests.ExecuteWorkflowServiceRequest>();

			//--Nachschub
			this.serviceProvider.Register<Service.Requests.Nachschub.IGetNachschublisteMengeServiceRequest, Service.Requests.Nachschub.GetNachschublisteMengeServiceRequest>();
			// Replenishment requests return the list quantity and the articles on the list.
			this.serviceProvider.Register<Service.Requests.Nachschub.IGetAllArtikelAufNachschublisteServiceRequest, Service.Requests.Nachschub.GetAllArtikelAufNachschublisteServiceRequest>();

			//--Dashboard
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetPicklistenAnzahlServiceRequest, Service.Requests.Dashboard.GetPicklistenAnzahlServiceRequest>();
			// The interface and implementation names differ in spelling; the binding links them as
			// written.
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetPaketeAnzahlServiceRequest, Service.Requests.Dashboard.GetPacketeAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetVersandboxenAnzahlServiceRequest, Service.Requests.Dashboard.GetVersandboxenAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetPickwagenAnzahlServiceRequest, Service.Requests.Dashboard.GetPickwagenAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetInventurAnzahlServiceRequest, Service.Requests.Dashboard.GetInventurAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetAuftragAnzahlServiceRequest, Service.Requests.Dashboard.GetAuftragAnzahlServiceRequest>();
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetAuftragListServiceRequest, Service.Requests.Dashboard.GetAuftragListServiceRequest>();
			// Dashboard count and list requests feed the dashboard service.
			this.serviceProvider.Register<Service.Requests.Dashboard.IGetPaketeListServiceRequest, Service.Requests.Dashboard.GetPaketeListServiceRequest>();

			//--ViewModels
			this.serviceProvider.Register<ViewModel.Base.IPageViewModelParams, ViewModel.Base.PageViewModelParams>();
			// The parameter objects for view models are resolved through the container like any
			// service.
			this.serviceProvider.Register<ViewModel.Base.IBaseViewModelParams, ViewModel.Base.BaseViewModelParams>();

			//--Text
			this.serviceProvider.Register<ITextBroadcastService, TextBroadcastService>();

			//--Sound
			this.serviceProvider.Register<ISoundPlayService, SoundPlayService>();

			//--ProgressService
			this.serviceProvider.Register<IProgressService, ProgressService>();

			//--AnalyticsService
			this.serviceProvider.Register<IAnalyticsService, AnalyticsService>();

			//--Exception Handling
			this.serviceProvider.Register<IExceptionHandler, ExceptionHandler>();

			//--Localization
			var locale = System.Globalization.CultureInfo.CurrentUICulture;
			// Built eagerly with two resource base names, read from the assembly that contains
			// MobileClient. The locale is the UI culture at registration time, captured once and
			// shared by all six localization services below.
			var localizationProvider = new Localization.ResourceLocalizationProvider("CYLATRO.WMS.MobileApp.Properties.Resources", "CYLATRO.WMS.MobileApp.Properties.ServerException", typeof(MobileClient).GetTypeInfo().Assembly, locale);

			// The lambda returns the single captured provider, so every resolution yields the same
			// object, and a Locale set in SetCurrentCultureInfo stays on it.
			this.serviceProvider.Register<Localization.ILocalizationProvider>(() => localizationProvider);
			// Unlike the provider, each of these factories builds a new object with the captured
			// start locale every time it is invoked.
			this.serviceProvider.Register<Localization.IDateTimeFormatter>(() => new Localization.DateTimeFormatter(locale));
			this.serviceProvider.Register<Localization.IDateTimeParser>(() => new Localization.DateTimeParser(locale));
			this.serviceProvider.Register<Localization.IMengeParser>(() => new Localization.MengeParser(locale));
			this.serviceProvider.Register<Localization.IMengeFormatter>(() => new Localization.MengeFormatter(locale));
			this.serviceProvider.Register<Localization.ITextToSpeechFormatter>(() => new Localization.TextToSpeechFormatter(locale));

			//--Formatter
			this.serviceProvider.Register<ViewModel.Dashboard.IDateTimeToStringFormatter, ViewModel.Dashboard.DateTimeToDateFormatter>();
			// Display formatters for statuses, types, search options, sort settings and workflow
			// objects, all mapped by interface.
			this.serviceProvider.Register<ViewModel.Base.Formatter.IBoxPlatzStatusFormatter, ViewModel.Base.Formatter.BoxPlatzStatusFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IBoxPlatzInfoFormatter, ViewModel.Base.Formatter.BoxPlatzInfoFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IWarenLagerPlatzStatusFormatter, ViewModel.Base.Formatter.WarenLagerPlatzStatusFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IWarenLagerPlatzTypFormatter, ViewModel.Base.Formatter.WarenLagerPlatzTypFormatter>();
			this.serviceProvider.Register<ViewModel.Info.BaseViewModels.ISearchOptionIdFormatter, ViewModel.Info.BaseViewModels.SearchOptionIdFormatter>();
			this.serviceProvider.Register<ViewModel.Info.BaseViewModels.ISearchTypeIdFormatter, ViewModel.Info.BaseViewModels.SearchTypeIdFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.INachschubTypeFormatter, ViewModel.Base.Formatter.NachschubTypeFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IKommissionierwagenStatusFormatter, ViewModel.Base.Formatter.KommissionierwagenStatusFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IPicklistenStatusFormatter, ViewModel.Base.Formatter.PicklistenStatusFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.ITimeIntervalFormatter, ViewModel.Base.Formatter.TimeIntervalFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IWidgetTypeFormatter, ViewModel.Base.Formatter.WidgetTypeFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.IWorkflowObjectFormatter, ViewModel.Base.Formatter.WorkflowObjectFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.INachschubSortierungFormatter, ViewModel.Base.Formatter.NachschubSortierungFormatter>();
			this.serviceProvider.Register<ViewModel.Base.Formatter.ISortDirectionFormatter, ViewModel.Base.Formatter.SortDirectionFormatter>();

			//-Seriennummern
			this.serviceProvider.Register<Service.Requests.Artikelzustand.IGetSeriennummernByArtikel, Service.Requests.Artikelzustand.GetSeriennummernByArtikel>();

			//-AutoMapper
			var config = new AutoMapper.MapperConfiguration(new Data.Providers.Server.DataMapper().ConfigureMapper);
			// The mapper is created once from the configuration that DataMapper.ConfigureMapper
			// fills. The lambda below returns this same instance each time, and the registration
			// type comes from the lambda's return type.
			var mapper = config.CreateMapper();
			this.serviceProvider.Register(() => mapper);
		}

		/// <summary>
		/// Änderungen des aktuellen mobilen Servers werden beobachtet.
		/// </summary>
		private void StartObservingCurrentMobileServer()
		{
			// Settings may be null, in which case no subscription is made, but the initial
			// registration below still runs.
			var settings = this.serviceProvider.GetInstance<Service.ISettingsData>();
			if (settings != null)
			{
				// The subscription stays in place for the life of the settings object, and this
				// class never detaches it.
				settings.OnCurrentMobileServerChanged += this.OnCurrentMobileServerChanged;
			}
			// An immediate call, so data services are registered at construction even when no
			// change event ever fires. Without it, IArtikelService and the other data interfaces
			// would be unregistered when Initialize resolves IApplicationController.
			OnCurrentMobileServerChanged();
		}

		/// <summary>
		/// Wenn der aktuelle mobile Server geändert wird, setzen wir die zugrunde liegenden Services entsprechend.
		/// </summary>
		private void OnCurrentMobileServerChanged()
		{
			// Settings are resolved again on every call rather than cached, so the handler reads
			// the container's current ISettingsData.
			var settings = this.serviceProvider.GetInstance<Service.ISettingsData>();
			var currentMobileServer = settings?.CurrentMobileServer;

			// Local mode is chosen only when the URL equals the exact string "Fake", compared
			// case-sensitively. Null settings, a null server or a null URL all count as not dummy
			// and lead to the server services.
			var isDummyContext = currentMobileServer?.Url == "Fake";
			// The active mode is detected from the runtime type of the resolved IArtikelService
			// alone, and resolving it may create an instance. Before any registration both flags
			// are false.
			var hasServerContext = this.serviceProvider.IsRegistered<Data.Services.IArtikelService>()
									&& this.serviceProvider.GetInstanceOrNull<Data.Services.IArtikelService>()?.GetType() == typeof(Data.Providers.Server.ArtikelService);
			var hasLocalContext = this.serviceProvider.IsRegistered<Data.Services.IArtikelService>()
									&& this.serviceProvider.GetInstanceOrNull<Data.Services.IArtikelService>()?.GetType() == typeof(Data.Providers.Local.ArtikelService);
			// Example: at startup with the URL "Fake", nothing is registered, so the local set is
			// registered. A later switch to a real URL finds hasServerContext false and registers
			// the server set. A change that keeps the same mode does nothing.
			if (isDummyContext && !hasLocalContext)
			{
				// All 19 data interfaces are switched together, but only IArtikelService is
				// checked. The code relies on the whole set being registered as a unit.
				this.serviceProvider.Register<Data.Services.IArtikelService, Data.Providers.Local.ArtikelService>();
				this.serviceProvider.Register<Data.Services.IBestellungService, Data.Providers.Local.BestellungService>();
				this.serviceProvider.Register<Data.Services.ILagerPlatzService, Data.Providers.Local.LagerPlatzService>();
				this.serviceProvider.Register<Data.Services.ILieferantService, Data.Providers.Local.LieferantService>();
				this.serviceProvider.Register<Data.Services.ILizenzService, Data.Providers.Local.LizenzService>();
				this.serviceProvider.Register<Data.Services.IUserService, Data.Providers.Local.UserService>();
				this.serviceProvider.Register<Data.Services.IWarenBuchungService, Data.Providers.Local.WarenBuchungService>();
				this.serviceProvider.Register<Data.Services.IImageService, Data.Providers.Local.ImageService>();
				this.serviceProvider.Register<Data.Services.IWarenLagerService, Data.Providers.Local.WarenLagerService>();
				this.serviceProvider.Register<Data.Services.IPicklisteService, Data.Providers.Local.PicklisteService>();
				this.serviceProvider.Register<Data.Services.IInventurService, Data.Providers.Local.InventurService>();
				this.serviceProvider.Register<Data.Services.IBoxPlatzService, Data.Providers.Local.BoxPlatzService>();
				this.serviceProvider.Register<Data.Services.IZustandService, Data.Providers.Local.ZustandService>();
				this.serviceProvider.Register<Data.Services.IVorgabeplatzService, Data.Providers.Local.VorgabeplatzService>();
				this.serviceProvider.Register<Data.Services.IWarenLagerBereichService, Data.Providers.Local.WarenLagerBereichService>();
				this.serviceProvider.Register<Data.Services.ISeriennummerService, Data.Providers.Local.SeriennummerService>();
				this.serviceProvider.Register<Data.Services.IWorkflowService, Data.Providers.Local.WorkflowService>();
				this.serviceProvider.Register<Data.Services.INachschubService, Data.Providers.Local.NachschubService>();
				this.serviceProvider.Register<Data.Services.IDashboardService, Data.Providers.Local.DashboardService>();
				// Ends handling after the local set. With isDummyContext true, the server branch
				// below could not match.
				return;
			}

			// Runs on the first call with a real or missing URL, and after a switch away from
			// local mode.
			if (!isDummyContext && !hasServerContext)
			{
				// The same 19 interfaces as the local branch, now bound to the server
				// implementations.
				this.serviceProvider.Register<Data.Services.IArtikelService, Data.Providers.Server.ArtikelService>();
				this.serviceProvider.Register<Data.Services.IBestellungService, Data.Providers.Server.BestellungService>();
				this.serviceProvider.Register<Data.Services.ILagerPlatzService, Data.Providers.Server.LagerPlatzService>();
				this.serviceProvider.Register<Data.Services.ILieferantService, Data.Providers.Server.LieferantService>();
				this.serviceProvider.Register<Data.Services.ILizenzService, Data.Providers.Server.LizenzService>();
				this.serviceProvider.Register<Data.Services.IUserService, Data.Providers.Server.UserService>();
				this.serviceProvider.Register<Data.Services.IWarenBuchungService, Data.Providers.Server.WarenBuchungService>();
				this.serviceProvider.Register<Data.Services.IImageService, Data.Providers.Server.ImageService>();
				this.serviceProvider.Register<Data.Services.IWarenLagerService, Data.Providers.Server.WarenLagerService>();
				this.serviceProvider.Register<Data.Services.IPicklisteService, Data.Providers.Server.PicklisteService>();
				this.serviceProvider.Register<Data.Services.IInventurService, Data.Providers.Server.InventurService>();
				this.serviceProvider.Register<Data.Services.IBoxPlatzService, Data.Providers.Server.BoxPlatzService>();
				this.serviceProvider.Register<Data.Services.IZustandService, Data.Providers.Server.ZustandService>();
				this.serviceProvider.Register<Data.Services.IVorgabeplatzService, Data.Providers.Server.VorgabeplatzService>();
				this.serviceProvider.Register<Data.Services.IWarenLagerBereichService, Data.Providers.Server.WarenLagerBereichService>();
				this.serviceProvider.Register<Data.Services.ISeriennummerService, Data.Providers.Server.SeriennummerService>();
				this.serviceProvider.Register<Data.Services.IWorkflowService, Data.Providers.Server.WorkflowService>();
				this.serviceProvider.Register<Data.Services.INachschubService, Data.Providers.Server.NachschubService>();
				this.serviceProvider.Register<Data.Services.IDashboardService, Data.Providers.Server.DashboardService>();
			}
		}

		/// <summary>
		/// Ausgelagert in eine gesonderte Methode wegen Testbarkeit.
		/// </summary>
		private void StartBluetoothService()
		{
			// Logged before the start call, so the log entry appears even if starting fails.
			this.serviceProvider.GetInstance<Logging.ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(this.StartBluetoothService));
			// Resolved on every call. The null-conditional call skips starting when the container
			// yields null for IBluetoothService, which RegisterServices does not register.
			this.serviceProvider.GetInstance<Service.IBluetoothService>()?.Start();
		}

		/// <summary>
		/// Ausgelagert in eine gesonderte Methode wegen Testbarkeit.
		/// </summary>
		private void SleepBluetoothService()
		{
			this.serviceProvider.GetInstance<Logging.ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(this.SleepBluetoothService));
			// Sleep goes to whatever instance the container yields now, which is the same one
			// started in OnStart only if the container reuses instances.
			this.serviceProvider.GetInstance<Service.IBluetoothService>()?.Sleep();
		}

		/// <summary>
		/// Ausgelagert in eine gesonderte Methode wegen Testbarkeit.
		/// </summary>
		private void ResumeBluetoothService()
		{
			this.serviceProvider.GetInstance<Logging.ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(this.ResumeBluetoothService));
			// Like the sleep counterpart, a null result from the container means no resume call is
			// made.
			this.serviceProvider.GetInstance<Service.IBluetoothService>()?.Resume();
		}

		#endregion Administrative methods
	}
}
