using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// Mapper class for incomming data.
    /// </summary>
    public partial class DataMapper
    {
        /// <summary>
        /// Registers the mappings between a pick list template DTO and its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapPicklistenVorlage<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobilePicklistenVorlageDto
                where TModelType : PicklistenVorlage
        {
            // A missing AuftragKey maps to 0, so the model cannot tell "no order" apart from an
            // order id of 0.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.AuftragKey,
                    opt => opt.MapFrom(dto => dto.AuftragKey != null ? dto.AuftragKey.kBestellung : 0));
            // The reverse map always builds both key objects, even when the model ids are 0. A DTO
            // whose AuftragKey was null maps to 0 and comes back as AuftragKey(0), so null does
            // not round-trip.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklisteVorlageKey,
                    opt => opt.MapFrom(model => new PicklisteVorlageKey(model.Key)))
                .ForMember(dto => dto.AuftragKey,
                    opt => opt.MapFrom(model => new AuftragKey(model.AuftragKey)));
        }

        /// <summary>
        /// Registers the mappings between a stocktaking DTO and its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapInventurDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobileInventurDatenDto
                where TModelType : InventurDaten
        {
            // A null WarenLagerPlatzKey becomes 0 in the model.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.WarenLagerPlatzKey,
                    opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey != null ? dto.WarenLagerPlatzKey.kWarenLagerPlatz : 0));
            // A WarenLagerPlatzKey is always created, so a storage place id of 0 goes out as a key
            // holding 0 rather than null.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.WarenLagerPlatzKey,
                    opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.WarenLagerPlatzKey)));
        }

        /// <summary>
        /// Registers the mappings between a pick data DTO and its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapPickDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobilePickDatenDto
                where TModelType : PickDaten
        {
            // A null PicklisteKey becomes 0, the same rule MapBoxenFuellenDaten uses for the same
            // key type.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.PicklisteKey,
                    opt => opt.MapFrom(dto => dto.PicklisteKey != null ? dto.PicklisteKey.kPickliste : 0));
            // A PicklisteKey is always created, so a model id of 0 comes back as PicklisteKey(0).
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklisteKey,
                    opt => opt.MapFrom(model => new PicklisteKey(model.PicklisteKey)));
        }

        /// <summary>
        /// Registers the mappings between a box filling DTO and its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapBoxenFuellenDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobileBoxenFuellenDatenDto
                where TModelType : BoxenFuellenDaten
        {
            // A null PicklisteKey becomes 0, as in MapPickDaten.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.PicklisteKey,
                    opt => opt.MapFrom(dto => dto.PicklisteKey != null ? dto.PicklisteKey.kPickliste : 0));
            // A PicklisteKey is always created from the model id, including 0.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklisteKey,
                    opt => opt.MapFrom(model => new PicklisteKey(model.PicklisteKey)));
        }

        /// <summary>
        /// Registers the mappings between a pick order DTO and its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapPickBestellung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobilePickBestellungDto
                where TModelType : PickBestellung
        {
            // The model's Key takes the order id from BestellungKey, and a null BestellungKey
            // becomes 0. The reverse map wraps Key in an AuftragKey, so both directions read the
            // same kBestellung field.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key,
                    opt => opt.MapFrom(dto => dto.BestellungKey != null ? dto.BestellungKey.kBestellung : 0));
            // BestellungKey is filled with an AuftragKey built from the model's Key. A model Key
            // of 0 therefore produces a key object holding 0, never null.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.BestellungKey,
                    opt => opt.MapFrom(model => new AuftragKey(model.Key)));
        }

        /// <summary>
        /// Registers the mapping from a pick list position DTO to its model.
        /// </summary>
        /// <typeparam name="TDtoType">The type of the DTO object.</typeparam>
        /// <typeparam name="TModelType">The type of the model object.</typeparam>
        /// <param name="cfg">The mapper configuration.</param>
        private static void MapPicklistenPosition<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
                where TDtoType : MobilePicklistenPosDto
                where TModelType : PicklistenPosition
        {
            // This registers only the DTO to model direction. Mapping a PicklistenPosition back to
            // a MobilePicklistenPosDto needs its own CreateMap. A null PicklistePosKey gives a Key
            // of 0.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key,
                    opt => opt.MapFrom(dto => dto.PicklistePosKey != null ? dto.PicklistePosKey.kPicklistePos : 0));
        }
    }
}
