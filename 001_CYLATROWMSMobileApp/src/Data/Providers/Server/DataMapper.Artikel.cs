/*
 * Registers AutoMapper maps between the server's mobile transfer objects and the app's model
 * classes for orders, images, articles and inventories. Each private generic method adds its maps
 * to the shared mapper configuration, so the maps only take effect if the method runs while that
 * configuration is being built, before the mapper is created. The DTOs carry type-specific key
 * names such as ArtikelKey or BildKey, while the models use a single Key member. Every map
 * therefore renames that key explicitly and leaves members with matching names to AutoMapper's
 * naming convention. Most pairs get maps in both directions, but the place-specific and error
 * article maps only go from DTO to model.
 */
using System.Linq.Expressions;
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        #region Bestellung
        /// <summary>
        /// The type constraints let one configuration serve any DTO and model deriving from the
        /// constrained bases, and each call registers one concrete pair.
        /// </summary>
        private void AddLieferantenBestellung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileLieferantenBestellungDto
            where TModelType : LieferantenBestellung
        {
            // Only the order key is actually renamed here, while LieferantenKey is mapped
            // explicitly to a member of the same name.
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.LieferantenBestellungKey))
               .ForMember(model => model.LieferantenKey, opt => opt.MapFrom(dto => dto.LieferantenKey));

            // The reverse map lets a model be turned back into a DTO, with its Key written into
            // LieferantenBestellungKey.
            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(model => model.Key))
               .ForMember(dto => dto.LieferantenKey, opt => opt.MapFrom(model => model.LieferantenKey));
        }
        #endregion
        #region Image
        /// <summary>
        /// Image maps only rename BildKey to Key and back, and all other members rely on matching
        /// names.
        /// </summary>
        private void AddImage<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileImageDto
            where TModelType : Image
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.BildKey));

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.BildKey, opt => opt.MapFrom(model => model.Key));
        }
        #endregion
        #region Artikel
        /// <summary>
        /// When reading from the server, Bild, IsLagerArtikel and IsSeriennummerverfolgung are
        /// ignored, so the mapper does not set them and the destination keeps its own values. The
        /// reverse map does not ignore them, so model values flow into same-named DTO members
        /// wherever those exist.
        /// </summary>
        private void AddArtikelWarehoused<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelWarehousedDto
            where TModelType : ArtikelWarehoused
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey))
               .ForMember(model => model.Bild, opt => opt.Ignore())
               .ForMember(model => model.IsLagerArtikel, opt => opt.Ignore())
               .ForMember(model => model.IsSeriennummerverfolgung, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => model.Key));
        }
        /// <summary>
        /// Unlike the warehoused variant, IsSeriennummerverfolgung is not ignored here, so it is
        /// filled from a same-named DTO member when one is present.
        /// </summary>
        private void AddArtikelFromBestellung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelFromBestellungDto
            where TModelType : ArtikelFromBestellung
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey))
               .ForMember(model => model.Bild, opt => opt.Ignore())
               .ForMember(model => model.IsLagerArtikel, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => model.Key));
        }
        /// <summary>
        /// Ignores Bild and IsSeriennummerverfolgung but maps IsLagerArtikel by convention, which
        /// is the opposite choice for the two flags from the order-based variant.
        /// </summary>
        private void AddArtikelInventur<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelInventurDto
            where TModelType : ArtikelInventur
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey))
               .ForMember(model => model.Bild, opt => opt.Ignore())
               .ForMember(model => model.IsSeriennummerverfolgung, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => model.Key));
        }
        /// <summary>
        /// Targets the general Artikel model, and only the picture is left unset when mapping from
        /// the DTO.
        /// </summary>
        private void AddArtikelWithLagerbestandInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelWithLagerbestandInfoDto
            where TModelType : Artikel
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey))
               .ForMember(model => model.Bild, opt => opt.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => model.Key));
        }
        /// <summary>
        /// Shares its DTO base with AddArtikelWithLagerbestandInfo but targets the place-specific
        /// model. Unlike the other article maps, it copies Bild from the DTO instead of ignoring
        /// it.
        /// </summary>
        private void AddArtikelWithZustandAufWarenLagerPlatz<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelWithLagerbestandInfoDto
            where TModelType : ArtikelAufPlatzMitMhdChargen
        {
            // Only the DTO-to-model direction is registered, so this method adds no map for
            // turning such a model back into a DTO.
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey))
               .ForMember(model => model.MhdChargen, opt => opt.MapFrom(dto => dto.MhdChargen))
               .ForMember(model => model.MengeAufPickliste, opt => opt.MapFrom(dto => dto.MengeAufPickliste))
               .ForMember(model => model.Bild, opt => opt.MapFrom(dto => dto.Bild));
        }
        /// <summary>
        /// A one-way map for article errors coming from the server, which renames only the key.
        /// </summary>
        private void AddArtikelError<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelErrorDto
            where TModelType : ArtikelError
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.ArtikelKey));
        }
        #endregion
        #region Inventur
        /// <summary>
        /// The inventory key is renamed in both directions, like the other symmetric maps in this
        /// class.
        /// </summary>
        private void AddInventur<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileInventurDto
            where TModelType : Inventur
        {
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.InventurKey));

            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.InventurKey, opt => opt.MapFrom(model => model.Key));
        }
        #endregion
    }
}
