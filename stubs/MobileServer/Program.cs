// Stand-in for the warehouse's mobile server: answers every URL that the app's server data services
// (Data/Providers/Server, HttpRestClient) call, computed by the app's own demo data provider
// (Data/Providers/Local, one instance per run, so a booking changes what later requests see) and sent
// as the transfer objects the client reads, converted with the app's own maps (DataMapper).
// Start: dotnet run --project stubs/MobileServer -- --urls http://127.0.0.1:5080

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Authorization;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lizenz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Vorgabe;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Local = CYLATRO.WMS.MobileApp.Data.Providers.Local;

var builder = WebApplication.CreateBuilder(args);
// Error texts of the demo provider (German) travel in headers; the client reads headers as Latin-1.
builder.WebHost.ConfigureKestrel(options => options.ResponseHeaderEncodingSelector = _ => Encoding.Latin1);
var app = builder.Build();

var serverVersion = typeof(NullStorage).Assembly.GetName().Version.ToString(3);
var none = CancellationToken.None;
var logger = new ConsoleLogger();
// The Local services read the signed-in user from the app's settings, so each request sets it there.
var settings = new SettingsData(new NullStorage()) { CurrentMobileServer = new MobileServer { Name = "MobileServer" } };
var localizer = new ResourceLocalizationProvider("CYLATRO.WMS.MobileApp.Properties.Resources", "CYLATRO.WMS.MobileApp.Properties.ServerException", typeof(SettingsData).Assembly, CultureInfo.CurrentUICulture);
// The network is the delay here.
var data = new Local.DataProvider(logger) { ResponseDelayInMs = 0 };
var services = new ServiceRegistry();
Transfer.Mapper = new MapperConfiguration(Transfer.ConfigureMapper).CreateMapper();

IArtikelService artikel = new Local.ArtikelService(data, settings, localizer);
IBestellungService bestellung = new Local.BestellungService(data, settings, localizer);
IBoxPlatzService boxPlatz = new Local.BoxPlatzService(data, settings, localizer);
IDashboardService dashboard = new Local.DashboardService(data, settings, localizer);
IImageService image = new Local.ImageService(data, settings, localizer);
IInventurService inventur = new Local.InventurService(data, settings, localizer);
ILagerPlatzService lagerPlatz = new Local.LagerPlatzService(data, settings, localizer);
ILieferantService lieferant = new Local.LieferantService(data, settings, localizer);
ILizenzService lizenz = new Local.LizenzService(data, settings, localizer);
INachschubService nachschub = new Local.NachschubService(data, settings, localizer);
IPicklisteService pickliste = new Local.PicklisteService(data, settings, localizer);
ISeriennummerService seriennummer = new Local.SeriennummerService(data, settings, localizer);
IUserService user = new Local.UserService(data, settings, localizer, services, logger);
IVorgabeplatzService vorgabe = new Local.VorgabeplatzService(data, settings, localizer);
IWarenBuchungService warenBuchung = new Local.WarenBuchungService(data, settings, localizer);
IWarenLagerBereichService warenLagerBereich = new Local.WarenLagerBereichService(data, settings, localizer);
IWarenLagerService warenLager = new Local.WarenLagerService(data, settings, localizer);
IWorkflowService workflow = new Local.WorkflowService(data, settings, localizer);
IZustandService zustand = new Local.ZustandService(data, settings, localizer);
services.Register(() => lizenz);
services.Register(() => warenLager);

// access_token → the user and the Local provider's token that its Login left in the settings.
var sessions = new Dictionary<string, (string User, string Token)>();
// One request at a time: the demo provider's lists are not made for parallel use, and the settings hold one user.
var gate = new SemaphoreSlim(1);
// The login page probes the server and lists the users before anyone has a token.
var open = new[] { "connection", "token", "benutzer" };

MobileSessionInfoDto SessionDto(SessionInfo sessionInfo)
{
    sessionInfo.Lizenzen = Transfer.Refused(sessionInfo.Lizenzen);
    return Transfer.Mapper.Map<SessionInfo, MobileSessionInfoDto>(sessionInfo);
}

app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try
    {
        context.Response.Headers["ServerVersion"] = serverVersion;
        if (!open.Contains(context.Request.Path.Value.Trim('/')))
        {
            var authorization = context.Request.Headers.Authorization.ToString();
            var token = authorization.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7) : string.Empty;
            if (!sessions.TryGetValue(token, out var session))
            {
                context.Response.StatusCode = 401;
                return;
            }

            settings.SetCurrentMobileServerLastLoginUserName(session.User);
            settings.SetCurrentMobileServerToken(session.Token);
            context.Items["token"] = token;
        }

        await next();
    }
    // HttpRestClient: 404 → NotFoundException, 403 → body MobileForbiddenContentDto, 400 → ErrorMessage header.
    catch (NotFoundException)
    {
        context.Response.StatusCode = 404;
    }
    catch (UnauthorizedException)
    {
        context.Response.StatusCode = 401;
    }
    catch (ForbiddenContentException exception)
    {
        await Transfer.Json(new MobileForbiddenContentDto { Description = exception.Message, Content = exception.Content }, 403).ExecuteAsync(context);
    }
    catch (DataProviderException exception)
    {
        context.Response.StatusCode = 400;
        context.Response.Headers["ErrorMessage"] = exception.Message;
    }
    catch (Exception exception)
    {
        logger.Log(exception, "{0} {1}", context.Request.Method, context.Request.Path);
        context.Response.StatusCode = 500;
    }
    finally
    {
        gate.Release();
    }
});

// Session
app.MapGet("connection", () => Results.Ok());
app.MapPost("token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var sessionInfo = await user.Login(none, form["username"], form["password"]);
    if (sessionInfo == null)
    {
        // The client reads a refused login from the body (BadAuthRequestResponseContent).
        return Transfer.Json(new BadAuthRequestResponseContent { Error = "invalid_grant", ErrorDescription = localizer.Localize("login_invalid_alert_message") }, 400);
    }

    var token = Guid.NewGuid().ToString("N");
    sessions[token] = (form["username"], settings.CurrentMobileServer.Token);
    // The client reads session_info as a string holding the JSON.
    return Transfer.Json(new Dictionary<string, string> { ["access_token"] = token, ["session_info"] = JsonConvert.SerializeObject(SessionDto(sessionInfo)) });
});
app.MapGet("authorized", async (HttpContext context) =>
{
    var sessionInfo = await user.Authorized(none);
    if (sessionInfo == null)
    {
        sessions.Remove((string)context.Items["token"]);
        return Results.StatusCode(401);
    }

    return Transfer.Json(SessionDto(sessionInfo));
});
app.MapGet("logout", async (HttpContext context) =>
{
    if (await user.Logout(none))
    {
        sessions.Remove((string)context.Items["token"]);
    }

    return Results.Ok();
});
app.MapGet("benutzer", () => Dto<List<MobileBenutzerDto>>.From(user.FindAllBenutzer(none)));
app.MapGet("rechte", () => Dto<List<BerechtigungDto>>.From(user.GetBenutzerRechte(none)));
app.MapGet("lizenzen", async () => Transfer.Json(Transfer.Mapper.Map<MobileMdeLizenzDto>(Transfer.Refused(await lizenz.GetLizenzen(none)))));
app.MapGet("optionen", () => Dto<MobileClientWarenLagerOptionsDto>.From(warenLager.GetOptionen(none)));
app.MapGet("warenlager", () => Dto<List<MobileUmlagerungsWarenLagerDto>>.From(warenLager.GetAllWarenLager(none)));
app.MapGet("warenlagerbereich", () => Dto<List<MobileWarenLagerBereichDto>>.From(warenLagerBereich.GetAllLagerBereiche(none)));

// Artikel
app.MapGet("artikel", (string artikelSpeicher, string searchKeyWord, int start = 0, int length = 5) => Dto<List<MobileArtikelWithLagerbestandInfoDto>>.From(searchKeyWord != null
    ? artikel.FindArtikelBySearchKeyWord(none, searchKeyWord, start, length)
    : artikel.FindArtikelByArtikelSpeicher(none, artikelSpeicher)));
app.MapGet("artikel/bestellung/{bestellungId:int}", (int bestellungId, string searchKeyWord, int start = 0, int length = 5) => Dto<List<MobileArtikelFromBestellungDto>>.From(artikel.FindAllOpenArtikelFromBestellung(none, bestellungId, searchKeyWord, start, length)));
app.MapGet("artikel/bestellung/lieferant/{lieferantId:int}", (int lieferantId, string searchKeyWord, int start = 0, int length = 5) => Dto<List<MobileArtikelFromBestellungDto>>.From(artikel.FindAllOpenArtikelFromOpenBestellungenByLieferanten(none, lieferantId, searchKeyWord, start, length)));
app.MapGet("artikel/bestellung/{bestellungId:int}/warehoused", (int bestellungId, int start = 0, int length = 5) => Dto<List<MobileArtikelWarehousedDto>>.From(Transfer.Rows(artikel.FindAllWarehousedArtikelFromBestellung(none, bestellungId, start, length))));
app.MapGet("artikel/bestellung/lieferant/{lieferantenId:int}/warehoused", (int lieferantenId, int start = 0, int length = 5) => Dto<List<MobileArtikelWarehousedDto>>.From(Transfer.Rows(artikel.FindAllWarehousedArtikelFromOpenBestellungenByLieferanten(none, lieferantenId, start, length))));
app.MapGet("artikel/warenlagerplatz/{platzId:int}", (int platzId, string searchKeyWord, int start = 0, int length = 5) => Dto<List<MobileArtikelAufWarenLagerPlatzItem>>.From(Transfer.Rows(artikel.GetAllArtikelAufWarenLagerPlatz(none, platzId, searchKeyWord, start, length))));
app.MapGet("artikel/zustand/warenlagerplatz/{platzId:int}", (int platzId, string searchKeyWord, int start = 0, int length = 5) => Dto<List<MobileArtikelWithZustandAufWarenLagerPlatzItem>>.From(Transfer.Rows(artikel.GetAllArtikelWithZustandAufWarenLagerPlatz(none, platzId, searchKeyWord, start, length))));
app.MapGet("artikel/boxplatz/{platzId:int}", (int platzId, int start = 0, int length = 5) => Dto<List<MobileArtikelInBox>>.From(artikel.GetAllArtikelInBox(none, platzId, start, length)));
app.MapGet("artikel/{artikelId:int}/details", (int artikelId) => Dto<List<MobileArtikelDetailDto>>.From(artikel.GetAllArtikelDetails(none, artikelId)));
app.MapPost("artikel/{artikelId:int}/details", async (int artikelId, HttpRequest request) => await Transfer.Done(artikel.ChangeArtikelDetails(none, artikelId, await Transfer.Read<MobileArtikelDetailDto, ArtikelDetail>(request))));
app.MapGet("artikel/nachschubliste/{type}/startplatz/{startplatz:int}", (MobileNachschublisteType type, int startplatz, NachschubSortierung sort, SortDirection direction, bool fifo) => Dto<List<MobileArtikelAufNachschubliste>>.From(Transfer.Rows(artikel.GetAllArtikelAufNachschubliste(none, type, startplatz, sort, direction, fifo))));
app.MapGet("artikel/lieferant/{lieferantKey:int}", (int lieferantKey, string artikelSpeicher) => Dto<List<MobileArtikelWithLagerbestandInfoDto>>.From(artikel.FindLieferantenArtikel(none, lieferantKey, artikelSpeicher)));

// Bestellung, Lieferant (an empty artikelEANs= stands for the client's empty list)
app.MapGet("bestellung/artikel", (string[] artikelEANs, int start = 0, int length = 10) => Dto<List<MobileLieferantenBestellungDto>>.From(bestellung.FindOffeneBestellungen(none, start, length, artikelEANs.Where(e => e.Length > 0).ToArray())));
app.MapPost("bestellung/{bestellungKey:int}/complete", (int bestellungKey) => Transfer.Done(bestellung.CompleteBestellung(none, bestellungKey)));
app.MapGet("bestellung/lieferant/{lieferantKey:int}", (int lieferantKey) => Dto<List<MobileLieferantenBestellungDto>>.From(bestellung.FindOffeneBestellungen(none, lieferantKey)));
app.MapGet("lieferant/artikel", (string[] artikelEANs, int start = 0, int length = 10) => Dto<List<MobileLieferantDto>>.From(lieferant.FindLieferantMitOffenerBestellung(none, start, length, artikelEANs.Where(e => e.Length > 0).ToArray())));
app.MapGet("lieferant", (int start = 0, int length = 10) => Dto<List<MobileLieferantDto>>.From(lieferant.GetLieferanten(none, start, length)));

// BoxPlatz
app.MapGet("boxplatz/lagerplatz/{platzId:int}", (int platzId) => Dto<List<MobileBoxPlatzAllInfoDto>>.From(boxPlatz.GetBoxenInfoForLagerPlatz(none, platzId)));
app.MapGet("boxplatz/{boxId:int}", (int boxId) => Dto<MobileBoxPlatzAllInfoDto>.From(boxPlatz.FindBoxById(none, boxId)));
app.MapGet("boxplatz", (string name) => Dto<MobileBoxPlatzDto>.From(boxPlatz.FindBoxByName(none, name)));
app.MapGet("boxplatz/artikel/{artikelId:int}", (int artikelId) => Dto<List<MobileBoxPlatzArtikelDto>>.From(boxPlatz.FindBoxByArtikel(none, artikelId)));

// Dashboard
app.MapGet("dashboard/pickliste", () => Dto<List<MobileCategoryDataDto<MobilePicklistenStatus>>>.From(dashboard.GetPicklistenAnzahl(none)));
app.MapGet("dashboard/paket", (int interval, TimeInterval steps) => Dto<MobileDatetimeDataListDto>.From(dashboard.GetPaketeAnzahl(none, interval, steps)));
app.MapGet("dashboard/paketlist", (int interval, TimeInterval steps, int start, int length) => Dto<List<MobileDatetimeDataPreviewDto>>.From(dashboard.GetPaketeList(none, interval, steps, start, length)));
app.MapGet("dashboard/boxplatz", () => Dto<List<MobileCategoryDataDto<MobileBoxPlatzAllInfoDto.BoxPlatzStatus>>>.From(dashboard.GetVersandboxenAnzahl(none)));
app.MapGet("dashboard/kommissionierwagen", () => Dto<List<MobileCategoryDataDto<MobileKommissionierwagenStatus>>>.From(dashboard.GetPickwagenAnzahl(none)));
app.MapGet("dashboard/inventur", (DateTime startDate) => Dto<MobileDatetimeDataSinceListDto>.From(dashboard.GetInventurAnzahl(none, startDate)));
app.MapGet("dashboard/auftrag", (int interval, TimeInterval steps) => Dto<MobileDatetimeDataListDto>.From(dashboard.GetAuftragAnzahl(none, interval, steps)));
app.MapGet("dashboard/auftraglist", (int interval, TimeInterval steps, int start, int length) => Dto<List<MobileDatetimeDataPreviewDto>>.From(dashboard.GetAuftragList(none, interval, steps, start, length)));

// Images
app.MapGet("images/artikel/{artikelId:int}", (int artikelId, int maxWidth = 0, int maxHeight = 0) => Dto<List<MobileImageDto>>.From(image.GetAllImagesByArtikel(none, artikelId, maxWidth, maxHeight)));
app.MapGet("images/vorschau/artikel/{artikelId:int}", (int artikelId, ImageSize size, int maxWidth = 0, int maxHeight = 0) => Dto<MobileImageDto>.From(image.GetVorschauImageByArtikel(none, artikelId, size, maxWidth, maxHeight)));

// Inventur
app.MapGet("inventur", () => Dto<List<MobileInventurDto>>.From(inventur.GetInventuren(none)));
app.MapGet("inventur/{inventurId:int}", (int inventurId) => Dto<MobileInventurDto>.From(inventur.GetInventurById(none, inventurId)));
app.MapGet("inventur/{inventurId:int}/start", (int inventurId) => Dto<MobileInventurDatenDto>.From(inventur.StartInventur(none, inventurId)));
app.MapGet("inventur/{inventurId:int}/selectLagerPlatz", (int inventurId, string name) => Dto<MobileInventurDatenDto>.From(inventur.SelectLagerPlatz(none, inventurId, name)));
app.MapPost("inventur/{inventurId:int}/warenlagerplatz/{platzId:int}/saveArtikel", async (int inventurId, int platzId, bool done, HttpRequest request) => await Dto<MobileInventurDatenDto>.From(inventur.SaveArtikelForInventurAndLagerPlatz(none, inventurId, platzId, done, await Transfer.Read<List<MobileArtikelInventurDto>, List<ArtikelInventur>>(request))));
app.MapPost("inventur/{inventurId:int}/gezaehlt", (int inventurId) => Dto<MobileInventurDto>.From(inventur.SetInventurGezaehlt(none, inventurId)));

// WarenLagerPlatz (umlagerungsplatz, wareneingang, kommissionierwagen: with name one, else all)
app.MapGet("warenlagerplatz/{lagerplatzId:int}", (int lagerplatzId) => Dto<MobileWarenLagerPlatzAllInfoDto>.From(lagerPlatz.GetLagerPlatzById(none, lagerplatzId)));
app.MapGet("warenlagerplatz", (string name, bool checkActive = true) => Dto<MobileWarenLagerPlatzDto>.From(lagerPlatz.FindLagerPlatz(none, name, checkActive)));
app.MapGet("warenlagerplatz/bestand", (string name) => Dto<MobileWarenLagerPlatzDto>.From(lagerPlatz.FindLagerPlatzMitBestand(none, name)));
app.MapGet("warenlagerplatz/empty/artikel/{artikelId:int}", (int artikelId, int start = 0, int length = 10) => Dto<List<MobileWarenLagerPlatzVorschlagDto>>.From(lagerPlatz.GetAllEmptyWarenLagerPlatz(none, artikelId, start, length)));
app.MapGet("warenlagerplatz/assigned/artikel/{artikelId:int}", (int artikelId, int start = 0, int length = 10) => Dto<List<MobileWarenLagerPlatzVorschlagDto>>.From(lagerPlatz.GetAllAssignedWarenLagerPlatz(none, artikelId, start, length)));
app.MapGet("warenlagerplatz/kommissionierwagen", (string name) => name != null
    ? Dto<MobileKommissionierwagenDto>.From(lagerPlatz.GetKommissionierwagenByName(none, name))
    : Dto<List<MobileKommissionierwagenDto>>.From(lagerPlatz.GetAllKommissionierwagen(none)));
app.MapGet("warenlagerplatz/inventur/{inventurId:int}", (int inventurId, int start = 0, int length = 10) => Dto<List<MobileWarenLagerPlatzInventurDto>>.From(lagerPlatz.GetAllWarenLagerPlatzByInventur(none, inventurId, start, length)));
app.MapGet("warenlagerplatz/artikel/{artikelId:int}", (int artikelId, int start = 0, int length = 10) => Dto<List<MobileWarenLagerPlatzArtikelDto>>.From(lagerPlatz.GetAllWarenLagerPlatzByArtikel(none, artikelId, start, length)));
app.MapGet("warenlagerplatz/umlagerungsplatz", (string name) => name != null
    ? Dto<MobileWarenLagerPlatzWithMengeDto>.From(lagerPlatz.GetUmlagerungsPlatz(none, name))
    : Dto<List<MobileWarenLagerPlatzWithMengeDto>>.From(lagerPlatz.GetAllUmlagerungsPlatz(none)));
app.MapGet("warenlagerplatz/wareneingang", (string name) => name != null
    ? Dto<MobileWarenLagerPlatzWithMengeDto>.From(lagerPlatz.GetWarenEingangsPlatz(none, name))
    : Dto<List<MobileWarenLagerPlatzWithMengeDto>>.From(lagerPlatz.GetAllWarenEingangsPlatz(none)));

// Nachschub, Seriennummer, Vorgabe, Zustand
app.MapGet("nachschubliste/{type}", (MobileNachschublisteType type) => Dto<MobileNachschublisteDto>.From(nachschub.GetNachschublisteMenge(none, type)));
app.MapGet("seriennummer/artikel/{artikelId:int}", (int artikelId) => Dto<List<MobileSeriennummerDto>>.From(seriennummer.GetAllSeriennummerByArtikel(none, artikelId)));
app.MapGet("vorgabe/artikel/{artikelId:int}", (int artikelId) => Dto<MobileVorgabeDto>.From(vorgabe.FindVorgabeplatzByArtikel(none, artikelId)));
app.MapPost("vorgabe/artikel/{artikelId:int}", async (int artikelId, HttpRequest request) => await Dto<MobileVorgabeDto>.From(vorgabe.ChangeVorgabeplatz(none, artikelId, await Transfer.Read<MobileVorgabeDto, Vorgabe>(request))));
app.MapDelete("vorgabe/artikel/{artikelId:int}", async (int artikelId) => Transfer.Deleted(await vorgabe.DeleteVorgabeplatz(none, artikelId)));
app.MapGet("zustand/artikel/{artikelId:int}", (int artikelId) => Dto<List<MobileZustandDto>>.From(zustand.FindZustandByArtikel(none, artikelId)));

// Pickliste
app.MapGet("pickliste/start", (string idOrNumber) => Dto<MobilePickDatenDto>.From(pickliste.StartSammelkommmissionierung(none, idOrNumber)));
app.MapGet("pickliste/kommissionierwagen/{kommissionierwagenId:int}/start", (int kommissionierwagenId) => Dto<MobilePickDatenDto>.From(pickliste.StartRollendeKommissionierung(none, kommissionierwagenId)));
app.MapGet("pickliste/boxenfuellen/start", (string idOrNumber) => Dto<MobileBoxenFuellenDatenDto>.From(pickliste.StartBoxenFuellen(none, idOrNumber)));
app.MapPost("pickliste/{picklistenId:int}/pickArtikel", async (int picklistenId, HttpRequest request) => await Dto<MobilePickDatenDto>.From(pickliste.PickArtikel(none, picklistenId, await Transfer.Read<MobilePickArtikelInfoDto, PickArtikelInfo>(request))));
app.MapPost("pickliste/{picklistenId:int}/fuelleBox", async (int picklistenId, HttpRequest request) => await Dto<MobileBoxenFuellenDatenDto>.From(pickliste.FuelleBox(none, picklistenId, await Transfer.Read<MobileBoxenFuellenArtikelInfoDto, BoxenFuellenArtikelInfo>(request))));
app.MapGet("pickliste/offen", () => Dto<List<MobilePicklisteDto>>.From(pickliste.GetPicklistenStatusOffen(none)));
app.MapGet("pickliste/boxenFertig", () => Dto<List<MobilePicklisteDto>>.From(pickliste.GetPicklistenStatusBoxenFertig(none)));
app.MapGet("pickliste/vorlage", (string bestellNumber, bool rollendeKommissionierung = false) => Dto<List<MobilePicklistenVorlageDto>>.From(pickliste.GetPicklistenVorlagen(none, rollendeKommissionierung, bestellNumber)));
app.MapGet("pickliste/vorlage/{picklistenVorlageId:int}/anzahl", (int picklistenVorlageId) => Dto<MobilePicklistenVorlageDto>.From(pickliste.GetPicklistenVorlagenAnzahl(none, picklistenVorlageId)));
app.MapPost("pickliste/vorlage/{picklistenVorlageId:int}", (int picklistenVorlageId, int auftrag = 0) => Dto<MobilePickDatenDto>.From(pickliste.CreatePickliste(none, picklistenVorlageId, auftrag)));
app.MapPost("pickliste/vorlage/{picklistenVorlageId:int}/kommissionierwagen/{kommissionierwagenId:int}", (int picklistenVorlageId, int kommissionierwagenId) => Dto<MobilePickDatenDto>.From(pickliste.CreateRollendeKommissionierungPickliste(none, picklistenVorlageId, kommissionierwagenId)));
app.MapGet("pickliste/{picklisteId:int}/artikel/{artikelId:int}/warenlagerplatz/{platzId:int}/details", (int picklisteId, int artikelId, int platzId) => Dto<MobilePickDetailsDto>.From(pickliste.GetPickDetails(none, picklisteId, artikelId, platzId)));
app.MapGet("pickliste/{picklistenId:int}/boxentauschen/{firstBoxId:int}/{secondBoxId:int}", (int picklistenId, int firstBoxId, int secondBoxId) => Dto<MobilePickDatenDto>.From(pickliste.BoxenTauschen(none, picklistenId, firstBoxId, secondBoxId)));
app.MapGet("pickliste/kommissionierwagen/{kommissionierwagenId:int}/boxenumpacken/{sourceBoxId:int}/{targetBoxId:int}", (int kommissionierwagenId, int sourceBoxId, int targetBoxId) => Dto<MobilePickDatenDto>.From(pickliste.BoxenUmpacken(none, kommissionierwagenId, sourceBoxId, targetBoxId)));
app.MapDelete("pickliste/{picklisteId:int}/Wms2Light", async (int picklisteId) => Transfer.Deleted(await pickliste.DeleteWms2Light(none, picklisteId)));

// WarenBuchung
app.MapPost("warenbuchung/warenlagerplatz/{platzId:int}/einlagern", async (int platzId, HttpRequest request) => await Dto<MobileSammelBuchungResultDto>.From(warenBuchung.Einlagerung(none, platzId, await Transfer.Read<MobileEinlagerungDto, Einlagerung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{lagerPlatzKey:int}/plusbuchung", async (int lagerPlatzKey, HttpRequest request) => await Dto<MobileWarenBuchungSuccessfullDto>.From(warenBuchung.Plusbuchung(none, lagerPlatzKey, await Transfer.Read<MobileSingleWarenBuchungDto, SingleWarenBuchung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{lagerPlatzKey:int}/minusbuchung", async (int lagerPlatzKey, HttpRequest request) => await Dto<MobileWarenBuchungSuccessfullDto>.From(warenBuchung.Minusbuchung(none, lagerPlatzKey, await Transfer.Read<MobileSingleWarenBuchungDto, SingleWarenBuchung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{lagerPlatzKey:int}/zustand/{artikelZustand:int}", async (int lagerPlatzKey, int artikelZustand, HttpRequest request) => await Dto<MobileWarenBuchungSuccessfullDto>.From(warenBuchung.Artikelzustand(none, lagerPlatzKey, artikelZustand, await Transfer.Read<MobileWarenBuchungArtikelZustandDto, WarenBuchungArtikelZustand>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{quellplatzId:int}/{zielplatzId:int}/sammelumlagerung", async (int quellplatzId, int zielplatzId, HttpRequest request) => await Dto<MobileSammelBuchungResultDto>.From(warenBuchung.Umlagerung(none, quellplatzId, zielplatzId, await Transfer.Read<MobileSammelWarenBuchungDto, SammelWarenBuchung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{quellplatzId:int}/{zielplatzId:int}/platzumlagerung", async (int quellplatzId, int zielplatzId, HttpRequest request) => await Dto<MobilePlatzWarenBuchungSuccessfullDto>.From(warenBuchung.PlatzUmlagerung(none, quellplatzId, zielplatzId, await Transfer.Read<MobilePlatzWarenBuchungDto, PlatzWarenBuchung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{quellplatzId:int}/{zielLagerId:int}/lagerumlagerung", async (int quellplatzId, int zielLagerId, HttpRequest request) => await Dto<MobileLagerWarenBuchungSuccessfullDto>.From(warenBuchung.PlatzUmlagerung(none, quellplatzId, zielLagerId, await Transfer.Read<MobileLagerWarenBuchungDto, LagerWarenBuchung>(request))));
app.MapPost("warenbuchung/warenlagerplatz/{platzId:int}/frei-einlagern", async (int platzId, HttpRequest request) => await Dto<MobileFreierWareneinganResultDto>.From(warenBuchung.FreierWareneingang(none, platzId, await Transfer.Read<MobileEinlagerungDto, Einlagerung>(request))));

// Workflow (the client writes event and trigger right after the words: event{id}, objekt{id})
app.MapGet("workflow", (int[] workflowObjectKey) => Dto<List<MobileDispatcherEventInfoDto>>.From(workflow.GetAllManuellEvents(none, workflowObjectKey.Select(k => (WorkflowObjectId)k).ToArray())));
app.MapGet("workflow/workflowObject/{workflowObjectKey:int}/event{workflowEventId:int}/objekt{workflowTriggerId:int}/execute", (int workflowObjectKey, int workflowEventId, int workflowTriggerId) => Transfer.Done(workflow.ExecuteManuellEvent(none, (WorkflowObjectId)workflowObjectKey, new WorkflowEventKey(workflowEventId, workflowTriggerId))));

app.Run();
