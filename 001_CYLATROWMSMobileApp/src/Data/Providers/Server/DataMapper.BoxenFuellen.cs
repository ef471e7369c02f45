/*
 * Registers two-way AutoMapper maps between mobile transfer DTOs and the app's model types for box
 * filling, pick orders, picklist positions and goods posting. Each generic helper adds one map per
 * direction to the configuration expression it is given. Its type constraints let any derived DTO
 * and model pair reuse the same rules. Members with matching names map by convention, so only
 * renamed keys and skipped members are spelled out.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        /// <summary>
        /// Neither direction has member rules, so only members whose names match on both types are
        /// copied.
        /// </summary>
        private void AddBoxenFuellenDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenDatenDto
            where TModelType : BoxenFuellenDaten
        {
            cfg.CreateMap<TDtoType, TModelType>();

            cfg.CreateMap<TModelType, TDtoType>();
        }

        /// <summary>
        /// The key has another name on each side: the model's Key is the DTO's BestellungKey.
        /// </summary>
        private void AddPickBestellung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePickBestellungDto
            where TModelType : PickBestellung
        {
            // DTO to model: dto.BestellungKey fills model.Key, and every other member maps by
            // name.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key, o => o.MapFrom(dto => dto.BestellungKey));

            // Writes the key back under the DTO's name, so an order keeps its key from DTO to
            // model and back to DTO.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.BestellungKey, o => o.MapFrom(model => model.Key));
        }

        private void AddPicklistenPos<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePicklistenPosDto
            where TModelType : PicklistenPosition
        {
            // The position's own key is the DTO's PicklistePosKey; the other keys share their names.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key, o => o.MapFrom(dto => dto.PicklistePosKey));

            // Mirrors the map above, so a position's key survives a round trip from DTO to model
            // and back.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklistePosKey, o => o.MapFrom(model => model.Key));
        }

        private void AddBoxenFuellenPos<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenPosDto
            where TModelType : BoxenFuellenPosition
        {
            cfg.CreateMap<TDtoType, TModelType>();

            cfg.CreateMap<TModelType, TDtoType>();
        }

        private void AddWarenBuchungArtikelInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileWarenBuchungArtikelInfoWithArtikelKeyDto
            where TModelType : WarenBuchungArtikelInfoWithArtikelKey
        {
            // The article travels as Key; ArtikelKey is ignored on the DTO side.
            cfg.CreateMap<TDtoType, TModelType>();

            // When a model is mapped to a DTO, ArtikelKey gets no value from the model and keeps
            // whatever the DTO already holds.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, o => o.Ignore());
        }

        private void AddWarenBuchungArtikelZustand<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileWarenBuchungArtikelZustandDto
            where TModelType : WarenBuchungArtikelZustand
        {
            // RetourePos is skipped in both directions, so neither side's value ever reaches the
            // other.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.RetourePos, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.RetourePos, o => o.Ignore());
        }

        /// <summary>
        /// Relies on matching member names in both directions, with no renamed or ignored members.
        /// </summary>
        private void AddBoxenFuellenArtikelInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenArtikelInfoDto
            where TModelType : BoxenFuellenArtikelInfo
        {
            cfg.CreateMap<TDtoType, TModelType>();

            cfg.CreateMap<TModelType, TDtoType>();
        }
    }
}
