/*
 * Registers two-way AutoMapper maps through the static Mapper API between server DTOs and app
 * models for free goods receipts, Einlagerung entries, pick lists and pick list templates. Each
 * DTO carries its identifiers as key objects, while the model holds them as plain numbers. Mapping
 * into the model reads the number out of the key, or uses 0 when the key is null. Mapping back
 * always builds a new key object from the number. Members not named here follow AutoMapper's name
 * conventions.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Data.Core;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        #region partial private members
        /// <summary>
        /// The generic constraints let one call register the same rules for any DTO and model
        /// subtypes, one map in each direction.
        /// </summary>
        private void FreierWareneingangMapping<TDtoType, TModelType>()
            where TDtoType:MobileFreierWareneinganResultDto
            where TModelType: FreierWareneingangResult
        {
            // A DTO whose key holds klieferantenBestellung 42 gives 42 on the model, and a null
            // key gives 0.
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.LieferantenBestellungKey, opt => opt.MapFrom(dto =>
                    dto.LieferantenBestellungKey != null ? dto.LieferantenBestellungKey.klieferantenBestellung : 0));

            // A model value of 0 becomes a key holding 0, not null, so a null key sent in does not
            // come back as null.
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.WarenLagerPlatzKey)))
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(model => new LieferantenBestellungKey(model.LieferantenBestellungKey)));
        }

        private void EinlagerungMapping<TDtoType, TModelType>()
            where TDtoType:MobileEinlagerungDto
            where TModelType: Einlagerung
        {
            // Both keys are flattened with the same null-to-0 rule.
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.LieferantenBestellungKey, opt => opt.MapFrom(dto =>
                    dto.LieferantenBestellungKey != null ? dto.LieferantenBestellungKey.klieferantenBestellung : 0))
                .ForMember(model => model.LieferantKey, opt => opt.MapFrom(dto =>
                    dto.LieferantKey != null ? dto.LieferantKey.kLieferant : 0));

            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(model => new LieferantenBestellungKey(model.LieferantenBestellungKey)))
                .ForMember(dto => dto.LieferantKey, opt => opt.MapFrom(model => new LieferantKey(model.LieferantKey)));
        }

        private void PicklisteMapping<TDtoType, TModelType>()
            where TDtoType:MobilePicklisteDto
            where TModelType: Pickliste
        {
            // PickwagenKey is a storage place key on the DTO, so its kWarenLagerPlatz value is
            // read.
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.PicklisteKey, opt => opt.MapFrom(dto => dto.PicklisteKey != null ? dto.PicklisteKey.kPickliste : 0))
                .ForMember(model => model.PickwagenKey, opt => opt.MapFrom(dto => dto.PickwagenKey != null ? dto.PickwagenKey.kWarenLagerPlatz : 0));

            // The pick list key comes from the model's Key property rather than from a member
            // named PicklisteKey.
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklisteKey, opt => opt.MapFrom(model => new PicklisteKey(model.Key)))
                .ForMember(dto => dto.PickwagenKey, opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.PickwagenKey)))
                ;
        }

        private void PicklistenVorlageMapping<TDtoType, TModelType>()
            where TDtoType:MobilePicklistenVorlageDto
            where TModelType: PicklistenVorlage
        {
            // Only the template key is configured for this direction.
            Mapper.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.PicklistenVorlageKey, opt => opt.MapFrom(dto => dto.PicklistenVorlageKey != null ? dto.PicklistenVorlageKey.kPicklisteVorlage : 0))
                ;

            // AuftragKey is set explicitly only when mapping model to DTO.
            Mapper.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.PicklistenVorlageKey, opt => opt.MapFrom(model => new PicklisteVorlageKey(model.PicklistenVorlageKey)))
                .ForMember(dto => dto.AuftragKey, opt => opt.MapFrom(model => new AuftragKey(model.AuftragKey)))
                ;
        }
        #endregion
    }
}
