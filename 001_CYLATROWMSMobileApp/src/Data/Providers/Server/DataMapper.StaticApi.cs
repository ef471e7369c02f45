/*
 * Registers two-way AutoMapper maps between mobile transfer objects and app model types for
 * images, inventories, suppliers and picking carts. Every map goes through the static Mapper API,
 * so all of them land in one shared global configuration that serves every later mapping of those
 * types. Each generic method takes a concrete DTO and model pair derived from the constrained
 * bases. In each pair the DTO's key object is flattened into the model's numeric KeyValue on the
 * way in, and rebuilt from the model's Key on the way out.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MobileWarenLagerPlatzDto = CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz.MobileWarenLagerPlatzDto;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        /// <summary>
        ///     Maps the Image with AutoMapper
        /// </summary>
        /// <typeparam name="TDtoType">type</typeparam>
        /// <typeparam name="TModelType">type</typeparam>
        public void MapImage<TDtoType, TModelType>() where TDtoType : MobileImageDto where TModelType : Image
        {
            // Each method repeats these two global settings, so they hold whichever of the methods
            // runs first. Collection mappers match collection items by equivalency instead of
            // recreating them, and disabled constructor mapping makes AutoMapper fill members
            // through setters.
            Mapper.Configuration.AddCollectionMappers();
            Mapper.Configuration.DisableConstructorMapping();
            // A missing key becomes 0 rather than failing: a BildKey with kBild 42 gives KeyValue
            // 42, and a null BildKey gives 0.
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.KeyValue, opt => opt.MapFrom(dto => ( dto.BildKey != null ) ? dto.BildKey.kBild : 0));
            // The reverse map builds a fresh BildKey from model.Key, so the DTO always carries a
            // key object, even for an unsaved model.
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.BildKey, opt => opt.MapFrom(model => new BildKey(model.Key)));
        }

        /// <summary>
        ///     Maps the Inventur with AutoMapper
        /// </summary>
        /// <typeparam name="TDtoType">type</typeparam>
        /// <typeparam name="TModelType">type</typeparam>
        public void MapInventur<TDtoType, TModelType>() where TDtoType : MobileInventurDto where TModelType : Inventur
        {
            Mapper.Configuration.AddCollectionMappers();
            Mapper.Configuration.DisableConstructorMapping();
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.KeyValue, opt => opt.MapFrom(dto => ( dto.InventurKey != null ) ? dto.InventurKey.kInventur : 0));
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.InventurKey, opt => opt.MapFrom(model => new WMSInventurKey(model.Key)));
        }

        /// <summary>
        ///     Maps the Lieferant with AutoMapper
        /// </summary>
        /// <typeparam name="TDtoType">type</typeparam>
        /// <typeparam name="TModelType">type</typeparam>
        public void MapLieferant<TDtoType, TModelType>() where TDtoType : MobileLieferantDto where TModelType : Lieferant
        {
            Mapper.Configuration.AddCollectionMappers();
            Mapper.Configuration.DisableConstructorMapping();
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.KeyValue, opt => opt.MapFrom(dto => ( dto.LieferantKey != null ) ? dto.LieferantKey.kLieferant : 0));
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.LieferantKey, opt => opt.MapFrom(model => new LieferantKey(model.Key)));
        }

        /// <summary>
        /// A picking cart is keyed as a storage location, using WarenLagerPlatzKey and
        /// kWarenLagerPlatz.
        /// </summary>
        public void MapKommissionierwagen<TDtoType, TModelType>() where TDtoType : MobileKommissionierwagenDto
            where TModelType : Kommissionierwagen
        {
            Mapper.Configuration.AddCollectionMappers();
            Mapper.Configuration.DisableConstructorMapping();

            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.KeyValue, opt => opt.MapFrom(dto => dto.KommissionierwagenKey != null ? dto.KommissionierwagenKey.kWarenLagerPlatz : 0));

            // WarenLagerPlatzStatus is ignored, so a DTO built from a cart model leaves that
            // member unset by the map.
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.KommissionierwagenKey, opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.Key)))
                .ForMember(dto => dto.WarenLagerPlatzStatus, opt => opt.Ignore());
        }
    }
}
