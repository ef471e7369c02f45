/*
 * Registers two-way AutoMapper maps between the server's mobile article DTOs and the app's article
 * models, one generic method per article shape. The type constraints let a derived DTO and model
 * pair be registered with the same rules. From DTO to model, Key is taken from
 * ArtikelKey.kArtikel, or 0 when no key came. Members listed with Ignore are left at their
 * defaults and are not checked when the configuration is validated. From model to DTO, the key is
 * wrapped in a new ArtikelKey. Each method only adds maps to the cfg it is given, and they work
 * only once that configuration is built into a mapper.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        /// <summary>
        /// Maps the base article shape, ignoring eight model members that the DTO is not expected
        /// to supply. All other members match by name.
        /// </summary>
        private void AddArtikel<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelDto
            where TModelType : Model.Artikel.Artikel
        {
            // A null ArtikelKey gives Key 0 instead of a null dereference. The reverse map always
            // builds a new ArtikelKey, even from 0, so a DTO that arrived without a key comes back
            // with one.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe1, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe2, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore())
                .ForMember(model => model.HasNotification, opt => opt.Ignore())
                .ForMember(model => model.Weight, opt => opt.Ignore())
                .ForMember(model => model.HasPreorderAvailable, opt => opt.Ignore())
                .ForMember(model => model.IsJustOnline, opt => opt.Ignore());

            // The DTO's other members are filled by name matching, so a renamed model property
            // silently stops being sent.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        /// <summary>
        /// Uses the same Key rule and the same eight ignored members as AddArtikel. A change to one
        /// list usually belongs in both.
        /// </summary>
        private void AddArtikelInBox<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelInBox
            where TModelType : Model.Artikel.ArtikelInBox
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe1, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe2, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore())
                .ForMember(model => model.HasNotification, opt => opt.Ignore())
                .ForMember(model => model.Weight, opt => opt.Ignore())
                .ForMember(model => model.HasPreorderAvailable, opt => opt.Ignore())
                .ForMember(model => model.IsJustOnline, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        /// <summary>
        /// Only the image and the stock count are ignored here, so the quantity-per-unit levels,
        /// weight and flags are expected to come from the DTO by name.
        /// </summary>
        private void AddArtikelAufWarenLagerPlatzItem<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelAufWarenLagerPlatzItem
            where TModelType : Model.Artikel.ArtikelAufWarenLagerPlatzItem
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        /// <summary>
        /// Has the same Key handling and the same two ignores as AddArtikelAufWarenLagerPlatzItem.
        /// Everything else on ArtikelFromBestellung is filled by name.
        /// </summary>
        private void CreateArtikelFromBestellungMap<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelFromBestellungDto
            where TModelType : Model.Artikel.ArtikelFromBestellung
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        /// <summary>
        /// CountInStock is not ignored here, unlike the other article maps, so a warehoused article
        /// takes its stock count from the DTO. Only the image and the two quantity-per-unit levels
        /// are left unset.
        /// </summary>
        private void CreateArtikelWarehousedMap<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelWarehousedDto
            where TModelType : Model.Artikel.ArtikelWarehoused
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe1, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe2, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }
    }
}
