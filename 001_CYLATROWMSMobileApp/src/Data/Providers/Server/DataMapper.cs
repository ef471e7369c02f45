/*
 * Registers AutoMapper maps between the server's transfer objects and the mobile app's model
 * types. ConfigureMapper adds each pair either directly, with CreateMap plus ReverseMap so both
 * directions follow name matching, or through generic Add helpers on this partial class. The
 * helpers shown at the end build each direction as its own map so key members can be paired
 * explicitly. Their generic constraints let one helper serve a base pair and any derived pair.
 */
using AutoMapper;


using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Authorization;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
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
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand;
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
public partial class DataMapper
{
/// <summary>
/// Only adds map definitions to the expression it is given and builds nothing itself. The caller
/// must run it while the mapper configuration is being set up. A pair left out here has no type
/// map, so mapping it later fails with an AutoMapper mapping exception instead of returning a
/// default value.
/// </summary>
public void ConfigureMapper(IMapperConfigurationExpression cfg)
{
// Artikel
AddArtikel<MobileArtikelDto, Artikel>(cfg);
// Both MobileArtikelDto and MobileArtikelWithLagerbestandInfoDto map onto the same Artikel model,
// so code mapping from an Artikel has to name the DTO type it wants.
AddArtikelWithLagerbestandInfo<MobileArtikelWithLagerbestandInfoDto, Artikel>(cfg);
AddArtikelAufWarenLagerPlatzItem<MobileArtikelAufWarenLagerPlatzItem, ArtikelAufWarenLagerPlatzItem>(cfg);
AddArtikelFromBestellung<MobileArtikelFromBestellungDto, ArtikelFromBestellung>(cfg);
AddArtikelWarehoused<MobileArtikelWarehousedDto, ArtikelWarehoused>(cfg);
AddArtikelInventur<MobileArtikelInventurDto, ArtikelInventur>(cfg);
AddArtikelInBox<MobileArtikelInBox, ArtikelInBox>(cfg);
AddArtikelError<MobileArtikelErrorDto, ArtikelError>(cfg);
AddArtikelWithZustandAufWarenLagerPlatz<MobileArtikelWithZustandAufWarenLagerPlatzItem, ArtikelWithZustandAufWarenLagerPlatzItem>(cfg);
AddArtikelAufNachschubliste<MobileArtikelAufNachschubliste, ArtikelAufNachschubliste>(cfg);

// Auftragsboxen
AddBoxPlatz<MobileBoxPlatzAllInfoDto, BoxPlatzAllInfo>(cfg);
// AddBoxPlatz is reused for three pairs, and each call registers a separate map for its own DTO
// and model types.
AddBoxPlatz<MobileBoxPlatzDto, BoxPlatz>(cfg);
AddBoxPlatz<MobileBoxPlatzArtikelDto, BoxPlatzArtikel>(cfg);

// Bestellung
AddLieferantenBestellung<MobileLieferantenBestellungDto, LieferantenBestellung>(cfg);

//Benutzer
cfg.CreateMap<MobileBenutzerDto, Benutzer>().ReverseMap();
// ReverseMap also creates the model-to-DTO map. Members are matched by name in both directions.
cfg.CreateMap<MobileBenutzerContactDetailsDto, BenutzerContactDetails>().ReverseMap();

// Boxen füllen
AddBoxenFuellenArtikelInfo<MobileBoxenFuellenArtikelInfoDto, BoxenFuellenArtikelInfo>(cfg);
AddBoxenFuellenDaten<MobileBoxenFuellenDatenDto, BoxenFuellenDaten>(cfg);
AddBoxenFuellenPos<MobileBoxenFuellenPosDto, BoxenFuellenPosition>(cfg);

//Dashboard
AddDatetimeDataPreview<MobileDatetimeDataPreviewDto, DatetimeDataPreview>(cfg);
// This is an open generic map. AutoMapper closes it for each concrete type argument when a
// MobileCategoryDataDto<T> is mapped, so no per-type registration is needed.
cfg.CreateMap(typeof(MobileCategoryDataDto<>), typeof(CategoryData<>)).ReverseMap();
// DateTimeToStringFormatter is excluded as a destination when mapping DTO to model, so that member
// is not filled from the DTO. The map created by ReverseMap does not carry this Ignore over.
cfg.CreateMap<MobileDatetimeDataDto, DatetimeData>().ForMember(m => m.DateTimeToStringFormatter, o => o.Ignore()).ReverseMap();
cfg.CreateMap<MobileDatetimeDataListDto, DatetimeDataList>().ReverseMap();
cfg.CreateMap<MobileDatetimeDataSinceDto, DatetimeDataSince>().ReverseMap();
cfg.CreateMap<MobileDatetimeDataSinceListDto, DatetimeDataSinceList>().ReverseMap();

//Image
AddImage<MobileImageDto, Image>(cfg);

//Inventur
AddInventur<MobileInventurDto, Inventur>(cfg);
AddInventurDaten<MobileInventurDatenDto, InventurDaten>(cfg);

//Kommissionierwagen
AddKommissionierwagen<MobileKommissionierwagenDto, Kommissionierwagen>(cfg);

//Lieferant
AddLieferant<MobileLieferantDto, Lieferant>(cfg);

// Mutliartikelwareneingang
AddEinlagerungResult<MobileSammelBuchungResultDto, EinlagerungResult>(cfg);
AddFreierWareneingangResult<MobileFreierWareneinganResultDto, FreierWareneingangResult>(cfg);
// Only this pair of result types uses a plain two-way map. The other two result types in this
// group go through their helpers.
cfg.CreateMap<MobileArtikelBuchungSuccesfullDto, EinlagerungSuccesfull>().ReverseMap();

// MultiartikelWarenausgang
AddEinlagerung<MobileEinlagerungDto, Einlagerung>(cfg);

// Optionen
cfg.CreateMap<MobileBasicWarenLagerOptionsDto, BasicWarenLagerOptions>().ReverseMap();
cfg.CreateMap<MobileClientWarenLagerOptionsDto, ClientWarenLagerOptions>().ReverseMap();
// The DTO and model names differ here, so this map depends entirely on the two types sharing
// member names.
cfg.CreateMap<MobileMdeLizenzDto, ClientLizenzen>().ReverseMap();
cfg.CreateMap<MobileLizenzDto, Lizenz>().ReverseMap();

// Picklisten
AddPickliste<MobilePicklisteDto, Pickliste>(cfg);
AddPicklistenVorlage<MobilePicklistenVorlageDto, PicklistenVorlage>(cfg);
AddPickBestellung<MobilePickBestellungDto, PickBestellung>(cfg);
AddPickDaten<MobilePickDatenDto, PickDaten>(cfg);
AddPicklistenPos<MobilePicklistenPosDto, PicklistenPosition>(cfg);
// Both shortage-handling types are mapped purely by member names in both directions.
cfg.CreateMap<MobilePickArtikelFehlmengenHandling, PickArtikelFehlmengenHandling>().ReverseMap();
cfg.CreateMap<MobilePickArtikelMindermengenHandling, PickArtikelMindermengenHandling>().ReverseMap();
AddPickArtikelInfo<MobilePickArtikelInfoDto, PickArtikelInfo>(cfg);
cfg.CreateMap<MobilePickDetailsDto, PickDetails>().ReverseMap();

// Warenbuchungen
cfg.CreateMap<MobileSingleWarenBuchungDto, SingleWarenBuchung>().ReverseMap();
cfg.CreateMap<MobileSammelWarenBuchungDto, SammelWarenBuchung>().ReverseMap();
cfg.CreateMap<MobilePlatzWarenBuchungDto, PlatzWarenBuchung>().ReverseMap();
cfg.CreateMap<MobilePlatzWarenBuchungSuccessfullDto, PlatzWarenBuchungSuccessfull>().ReverseMap();
cfg.CreateMap<MobileLagerWarenBuchungDto, LagerWarenBuchung>().ReverseMap();
cfg.CreateMap<MobileLagerWarenBuchungSuccessfullDto, LagerWarenBuchungSuccessfull>().ReverseMap();
cfg.CreateMap<MobileWarenBuchungSuccessfullDto, WarenBuchungSuccessfull>().ReverseMap();
cfg.CreateMap<MobileBoxPlatzUmlagernDto, BoxPlatzUmlagern>().ReverseMap();
cfg.CreateMap<MobileDispatcherEventInfoDto, DispatcherEventInfo>().ReverseMap();
// The same helper is called for three different DTO and model pairs, and each call yields its own
// pair of maps.
AddWarenBuchungArtikelInfo<MobileWarenBuchungArtikelInfoWithArtikelKeyDto, WarenBuchungArtikelInfoWithArtikelKey>(cfg);
AddWarenBuchungArtikelInfo<MobileWarenBuchungArtikelInfoWithSeriennummerDto, WarenBuchungArtikelInfoWithSeriennummer>(cfg);
AddWarenBuchungArtikelInfo<MobileWarenBuchungArtikelInfoEinlagerungDto, WarenBuchungArtikelInfoEinlagerung>(cfg);
// AddSeriennummer is shown below. Because of its constraints, the second call only compiles if
// MobileEnteredSeriennummerDto derives from MobileSeriennummerDto and EnteredSeriennummer derives
// from Seriennummer.
AddSeriennummer<MobileSeriennummerDto, Seriennummer>(cfg);
AddSeriennummer<MobileEnteredSeriennummerDto, EnteredSeriennummer>(cfg);
AddWarenBuchungArtikelZustand<MobileWarenBuchungArtikelZustandDto, WarenBuchungArtikelZustand>(cfg);

// Warenlagerplätze
AddWarenLagerPlatz<MobileWarenLagerPlatzDto, WarenLagerPlatz>(cfg);
AddWarenLagerPlatz<MobileWarenLagerPlatzVorschlagDto, WarenLagerPlatzVorschlag>(cfg);
AddWarenLagerPlatz<MobileWarenLagerPlatzInventurDto, WarenLagerPlatzInventur>(cfg);
AddWarenLagerPlatz<MobileWarenLagerPlatzArtikelDto, WarenLagerPlatzArtikel>(cfg);
AddWarenLagerPlatz<MobileWarenLagerPlatzAllInfoDto, WarenLagerPlatzAllInfo>(cfg);
AddWarenLagerPlatz<MobileWarenLagerPlatzWithMengeDto, WarenLagerPlatzWithMenge>(cfg);

//SessionInfo
cfg.CreateMap<MobileSessionInfoDto, SessionInfo>().ReverseMap();
// This pair comes from the Authorization transfer objects, not the WMS mobile ones. It is
// registered through AddMobileRecht.
AddMobileRecht<BerechtigungDto, Berechtigung>(cfg);

// Zustände
AddZustand<MobileZustandDto, Zustand>(cfg);

// Nachschubliste
cfg.CreateMap<MobileNachschublisteDto, Nachschubliste>().ReverseMap();

// Vorgaben
AddVorgabePlatz<MobileVorgabeDto, Vorgabe>(cfg);

// Warenlagerbereich
AddWarenLagerBereich<MobileWarenLagerBereichDto, WarenLagerBereich>(cfg);

// Artikeldetails
cfg.CreateMap<MobileArtikelDetailDto, ArtikelDetail>().ReverseMap();
// The following five pairs are plain two-way maps that rely on name matching.
cfg.CreateMap<MobilePicklistenPosInUebersichtDto, PicklistenPosInUebersicht>().ReverseMap();
cfg.CreateMap<MobileArtikelSpeicherMitMhdChargeDto, ArtikelSpeicherMitMhdCharge>().ReverseMap();
cfg.CreateMap<MobileArtikelSpeicherMitFaktorDto, ArtikelSpeicherMitFaktor>().ReverseMap();
cfg.CreateMap<MobileBoxenTauschenResultDto, BoxenTauschenResult>().ReverseMap();

// Warenlager
AddWarenLager<MobileUmlagerungsWarenLagerDto, UmlagerungsWarenLager>(cfg);

}

/// <summary>
/// Creates two one-way maps instead of calling ReverseMap. DTO to model sets ArtikelKey explicitly,
/// and model to DTO sets LagerArtikelKey explicitly. All other members in both directions are
/// matched by name.
/// </summary>
private void AddSeriennummer<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
        where TModelType : Seriennummer
        where TDtoType : MobileSeriennummerDto
{
// When mapping DTO to model, ArtikelKey is copied from the DTO member of the same name.
cfg.CreateMap<TDtoType, TModelType>()
    .ForMember(model => model.ArtikelKey, opt => opt.MapFrom(dto => dto.ArtikelKey));

    // When mapping model to DTO, only LagerArtikelKey is configured explicitly. ArtikelKey on the
    // DTO is filled by name matching only.
    cfg.CreateMap<TModelType, TDtoType>()
            .ForMember(dto => dto.LagerArtikelKey, opt => opt.MapFrom(model => model.LagerArtikelKey));
}

/// <summary>
/// The key members have different names on each side, so name matching alone would leave them
/// unset. For example, a DTO whose LagerBereichKey holds k produces a model whose Key is k, and
/// mapping that model back puts k into LagerBereichKey again.
/// </summary>
private void AddWarenLagerBereich<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
where TModelType : WarenLagerBereich
where TDtoType : MobileWarenLagerBereichDto

{
// Sets the model's Key from the DTO's LagerBereichKey.
cfg.CreateMap<TDtoType, TModelType>()
    .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.LagerBereichKey));

    // Sets the DTO's LagerBereichKey from the model's Key, which is the reverse of the map above.
    cfg.CreateMap<TModelType, TDtoType>()
            .ForMember(dto => dto.LagerBereichKey, opt => opt.MapFrom(model => model.Key));
}

        /// <summary>
        /// Maps WarenLagerKey and WarenLagerPlatzKey explicitly in both directions, each from the
        /// member of the same name. All other members are matched by name. The constraints let any
        /// type derived from UmlagerungsWarenLager or its DTO reuse these maps.
        /// </summary>
        private void AddWarenLager<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
        where TModelType : UmlagerungsWarenLager
        where TDtoType : MobileUmlagerungsWarenLagerDto

        {
            // DTO to model: the two key members are copied one to one.
            cfg.CreateMap<TDtoType, TModelType>()
            .ForMember(model => model.WarenLagerKey, opt => opt.MapFrom(dto => dto.WarenLagerKey))
            .ForMember(model => model.WarenLagerPlatzKey, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey));


            // Model to DTO mirrors the map above for the same two keys.
            cfg.CreateMap<TModelType, TDtoType>()
                    .ForMember(dto => dto.WarenLagerKey, opt => opt.MapFrom(model => model.WarenLagerKey))
                    .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.MapFrom(model => model.WarenLagerPlatzKey));
        }
    }
}
