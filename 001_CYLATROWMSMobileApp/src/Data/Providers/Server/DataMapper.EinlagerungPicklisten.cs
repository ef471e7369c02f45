/*
 * Registers two-way AutoMapper maps for suppliers, picking carts, put-away and goods-receipt
 * results, put-away data, pick lists and their templates, and inventory and pick data. Each
 * generic method adds one map per direction to the cfg it receives, constrained so derived types
 * reuse the same rules. Where the DTO names its key after the entity (LieferantKey, PicklisteKey
 * and so on), ForMember links it to the model's Key both ways. Every other member, and every
 * member of the plain maps, is matched by name. Any member left without a same-named source stays
 * unset on mapping.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        /// <summary>
        /// LieferantKey and Key are linked explicitly in both directions. Without that, name
        /// matching would leave the model's Key unset.
        /// </summary>
        private void AddLieferant<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileLieferantDto
            where TModelType : Lieferant
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.LieferantKey));

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.LieferantKey, opt => opt.MapFrom(model => model.Key));
        }

        /// <summary>
        /// On the way out Status is ignored, so a DTO built from the model carries its default
        /// Status rather than any value the model holds. On the way in, only the key is linked
        /// explicitly.
        /// </summary>
        private void AddKommissionierwagen<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileKommissionierwagenDto
            where TModelType : Kommissionierwagen
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.KommissionierwagenKey));

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(dto => dto.KommissionierwagenKey, opt => opt.MapFrom(model => model.Key))
               .ForMember(dto => dto.Status, opt => opt.Ignore());
        }

        /// <summary>
        /// Neither direction has any ForMember, so every member must share its name, and a
        /// compatible type, with its counterpart.
        /// </summary>
        private void AddEinlagerungResult<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileSammelBuchungResultDto
            where TModelType : EinlagerungResult
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>();

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>();
        }

        /// <summary>
        /// This is a plain name-for-name map both ways, like AddEinlagerungResult.
        /// </summary>
        private void AddFreierWareneingangResult<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileFreierWareneinganResultDto
            where TModelType : FreierWareneingangResult
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>();

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>();
        }

        /// <summary>
        /// The put-away data maps name for name both ways, with no key renaming.
        /// </summary>
        private void AddEinlagerung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileEinlagerungDto
            where TModelType : Einlagerung
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>();

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>();
        }

        /// <summary>
        /// The pick list's key follows the same rule as the supplier's: PicklisteKey becomes Key
        /// coming in and goes back out again.
        /// </summary>
        private void AddPickliste<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePicklisteDto
            where TModelType : Pickliste
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(model => model.Key, opt => opt.MapFrom(dto => dto.PicklisteKey));

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(
                   dto => dto.PicklisteKey, opt => opt.MapFrom(model => model.Key));
        }

        /// <summary>
        /// The template key is linked both ways. All other template members map by name.
        /// </summary>
        private void AddPicklistenVorlage<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePicklistenVorlageDto
            where TModelType : PicklistenVorlage
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>()
               .ForMember(
                   model => model.Key, opt => opt.MapFrom(dto => dto.PicklistenVorlageKey));

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>()
               .ForMember(
                   dto => dto.PicklistenVorlageKey,
                   opt => opt.MapFrom(model => model.Key));
        }

        /// <summary>
        /// The inventory data needs no renamed members in either direction.
        /// </summary>
        private void AddInventurDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileInventurDatenDto
            where TModelType : InventurDaten
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>();

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>();
        }

        /// <summary>
        /// The pick data, like the inventory data, maps name for name both ways.
        /// </summary>
        private void AddPickDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePickDatenDto
            where TModelType : PickDaten
        {
            /*
             * Dto => Mobile
             */
            cfg.CreateMap<TDtoType, TModelType>();

            /*
             * Mobile => Dto
             */
            cfg.CreateMap<TModelType, TDtoType>();
        }
    }
}
