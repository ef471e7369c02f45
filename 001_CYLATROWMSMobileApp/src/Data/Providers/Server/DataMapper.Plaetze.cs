/*
 * Registers AutoMapper maps between mobile transfer objects and app model classes for storage
 * places, boxes, pick info, permissions, replenishment entries and date previews. Each generic
 * helper takes the configuration expression and adds maps for a DTO type and a model type
 * constrained to given base classes, so one helper can serve derived types too. Most helpers add
 * maps in both directions: nested key objects on the DTO side become plain numbers on the model
 * side, and some reverse maps build the key objects again. The helpers must run while the
 * configuration is being built, before a mapper is created from it.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.Authorization;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
  public partial class DataMapper
  {
    /// <summary>
    /// Both maps rely only on AutoMapper's matching of same-named members, so renaming a property
    /// on either side changes what gets copied.
    /// </summary>
    private void AddPickArtikelInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobilePickArtikelInfoDto
      where TModelType : PickArtikelInfo
    {
      cfg.CreateMap<TDtoType, TModelType>();

      cfg.CreateMap<TModelType, TDtoType>();
    }

    private void AddBoxPlatz<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobileBoxPlatzDto
      where TModelType : BoxPlatz
    {
      // The model Key comes from the DTO's BoxPlatzKey.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.BoxPlatzKey.kBox));

      // A model Key of 5 yields a BoxPlatzKey with kBox 5; IsGesperrt and LagerPlatzStatus are
      // ignored, so this direction does not fill them from the model.
      cfg.CreateMap<TModelType, TDtoType>()
        .ForMember(dto => dto.BoxPlatzKey, opt => opt.MapFrom(model => new BoxPlatzKey { kBox = model.Key }))
        .ForMember(dto => dto.IsGesperrt, opt => opt.Ignore())
        .ForMember(dto => dto.LagerPlatzStatus, opt => opt.Ignore());
    }

    private void AddBoxPlatzAllInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobileBoxPlatzAllInfoDto
      where TModelType : BoxPlatzAllInfo
    {
      // The model's WarenLagerPlatzKey keeps only the kLagerPlatz number of the DTO's key object.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.Key, opt =>
          opt.MapFrom(dto => dto.BoxPlatzKey.kBox != default(int)
            ? 1
            : dto.WarenLagerPlatzKey.kLagerPlatz))
        .ForMember(model => model.WarenLagerPlatzKey, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey.kLagerPlatz));

      // Both DTO key objects are ignored here, so mapping a model back to a DTO does not fill
      // BoxPlatzKey or WarenLagerPlatzKey from the model's numbers.
      cfg.CreateMap<TModelType, TDtoType>()
        .ForMember(dto => dto.BoxPlatzKey, opt => opt.Ignore())
        .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.Ignore());
    }

    private void AddWarenLagerPlatz<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobileWarenLagerPlatzDto
      where TModelType : WarenLagerPlatz
    {
      // The key object is flattened to its kLagerPlatz number; the reverse map builds it again.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey.kLagerPlatz));

      // A model Key of 12 becomes new WarenLagerPlatzKey(12), so the key type's constructor
      // decides how the number is stored.
      cfg.CreateMap<TModelType, TDtoType>()
        .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.Key)));
    }

    private void AddMobileRecht<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : BerechtigungDto
      where TModelType : Berechtigung
    {
      // The key object is flattened to its kBerechtigung number; the reverse map builds it again.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.BerechtigungKey.kBerechtigung));

      // A model Key of 3 produces a BerechtigungKey with kBerechtigung set to 3.
      cfg.CreateMap<TModelType, TDtoType>()
        .ForMember(dto => dto.BerechtigungKey, opt => opt.MapFrom(model => new BerechtigungKey { kBerechtigung = model.Key }));
    }

    private void AddArtikelAufNachschubliste<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobileArtikelAufNachschubliste
      where TModelType : ArtikelAufNachschubliste
    {
      // Key takes the article key's kArtikel number. MhdChargen, IsSeriennummerverfolgung and Bild
      // are ignored, so they keep whatever the new model starts with and are not read from the
      // DTO.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey.kArtikel))
        .ForMember(model => model.WarenLagerPlatzKey, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey.kLagerPlatz))
        .ForMember(model => model.MhdChargen, opt => opt.Ignore())
        .ForMember(model => model.IsSeriennummerverfolgung, opt => opt.Ignore())
        .ForMember(model => model.Bild, opt => opt.Ignore());

      cfg.CreateMap<TModelType, TDtoType>()
        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => model.Key))
        .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.MapFrom(model => model.WarenLagerPlatzKey));
    }

    private void AddDatetimeDataPreview<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
      where TDtoType : MobileDatetimeDataPreviewDto
      where TModelType : DatetimeDataPreview
    {
      // Only the DTO-to-model direction is registered, so AutoMapper has no map here for turning a
      // DatetimeDataPreview back into its DTO; the formatter is ignored and keeps the model's own
      // value.
      cfg.CreateMap<TDtoType, TModelType>()
        .ForMember(model => model.DateTimeToStringFormatter, opt => opt.Ignore());
    }
  }
}
