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
        /// Each helper registers a pair of maps, one per direction, for any DTO and model types
        /// derived from the constrained bases. Derived pairs can reuse the same ignore rules.
        /// </summary>
        private void AddBoxenFuellenDaten<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenDatenDto
            where TModelType : BoxenFuellenDaten
        {
            // Ignore leaves the destination member untouched. A new object keeps its default
            // value, and an existing object passed as the destination keeps its current key.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.PicklisteKey, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.PicklisteKey, o => o.Ignore());
        }

        /// <summary>
        /// The ignored key differs per direction: the model's Key is never filled from the DTO, and
        /// the DTO's BestellungKey is never filled from the model.
        /// </summary>
        private void AddPickBestellung<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePickBestellungDto
            where TModelType : PickBestellung
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key, o => o.Ignore());

            // In the model-to-DTO maps the lambda selects a member of the destination, which is
            // the DTO, despite the parameter name. Here that is BestellungKey, while the opposite
            // direction leaves the model's Key unset instead.
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.BestellungKey, o => o.Ignore());
        }

        private void AddPicklistenPos<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobilePicklistenPosDto
            where TModelType : PicklistenPosition
        {
            // All four key members are left out. A position created from a DTO carries none of
            // them until they are set separately.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key, o => o.Ignore())
                .ForMember(model => model.WarenLagerPlatzKey, o => o.Ignore())
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore())
                .ForMember(model => model.AuftragKey, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.PicklistePosKey, o => o.Ignore())
                .ForMember(model => model.WarenLagerPlatzKey, o => o.Ignore())
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore())
                .ForMember(model => model.AuftragKey, o => o.Ignore());
        }

        private void AddBoxenFuellenPos<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenPosDto
            where TModelType : BoxenFuellenPosition
        {
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.BestellungKey, o => o.Ignore())
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.BestellungKey, o => o.Ignore())
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore());
        }

        private void AddWarenBuchungArtikelInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileWarenBuchungArtikelInfoWithArtikelKeyDto
            where TModelType : WarenBuchungArtikelInfoWithArtikelKey
        {
            // Key is only ignored on the model side, and ArtikelKey only on the DTO side.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Key, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.ArtikelKey, o => o.Ignore());
        }

        private void AddWarenBuchungArtikelZustand<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileWarenBuchungArtikelZustandDto
            where TModelType : WarenBuchungArtikelZustand
        {
            // RetourePos is skipped in both directions, so neither side's value ever reaches the
            // other through this map.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.RetourePos, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.RetourePos, o => o.Ignore());
        }

        private void AddBoxenFuellenArtikelInfo<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileBoxenFuellenArtikelInfoDto
            where TModelType : BoxenFuellenArtikelInfo
        {
            // The same three keys are skipped in both directions, so these maps never change any
            // key.
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore())
                .ForMember(model => model.ArtikelKey, o => o.Ignore())
                .ForMember(model => model.BestellungKey, o => o.Ignore());

            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(model => model.BoxPlatzKey, o => o.Ignore())
                .ForMember(model => model.ArtikelKey, o => o.Ignore())
                .ForMember(model => model.BestellungKey, o => o.Ignore());
        }
    }
}
