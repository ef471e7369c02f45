/*
 * Registers AutoMapper maps between mobile transfer objects and app model types for
 * UmlagerungsWarenLager, WarenLagerBereich, Seriennummer, Vorgabe and Zustand. Each generic helper
 * takes the concrete DTO and model types as type parameters bounded by these bases, so derived
 * pairs reuse the same key handling. On the way in, key objects are flattened to integer fields;
 * on the way out, key objects are rebuilt from those integers. Members not named in ForMember are
 * left to AutoMapper's name matching.
 */
using AutoMapper;

using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Vorgabe;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand;

using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        private static void ConfigureUmlagerungsWarenLager<TDtoType, TModelType>(IMapperConfigurationExpression config) where TDtoType : MobileUmlagerungsWarenLagerDto where TModelType : UmlagerungsWarenLager
        {
            // A null key object maps to 0, so the model never holds a null key; each of the two
            // keys is checked on its own.
            config.CreateMap<TDtoType, TModelType>()
                .ForMember(m => m.WarenLagerKey, opt => opt.MapFrom(dto => dto.WarenLagerKey != null ? dto.WarenLagerKey.kWarenlager : 0))
                .ForMember(m => m.WarenLagerPlatzKey, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey != null ? dto.WarenLagerPlatzKey.kWarenLagerPlatz : 0));
            // Always builds new key objects, so a model key of 0 yields a key object holding 0,
            // not null; a DTO read with null keys comes back with non-null keys.
            config.CreateMap<TModelType, TDtoType>()
                .ForMember(d => d.WarenLagerKey, opt => opt.MapFrom(model => new WarenlagerKey(model.WarenLagerKey)))
                .ForMember(d => d.WarenLagerPlatzKey, opt => opt.MapFrom(model => new WarenLagerPlatzKey(model.WarenLagerPlatzKey)));
        }

        private static void ConfigureWarenLagerBereich<TDtoType, TModelType>(IMapperConfigurationExpression config) where TDtoType : MobileWarenLagerBereichDto where TModelType : WarenLagerBereich
        {
            config.CreateMap<TDtoType, TModelType>()
                .ForMember(m => m.Key, opt => opt.MapFrom(dto => dto.LagerBereichKey != null ? dto.LagerBereichKey.kLagerBereich : 0));
            // The model's single Key field feeds LagerBereichKey, so both directions carry the
            // same number.
            config.CreateMap<TModelType, TDtoType>()
                .ForMember(d => d.LagerBereichKey, opt => opt.MapFrom(model => new WarenLagerBereichKey(model.Key)));
        }

        private static void ConfigureSeriennummer<TDtoType, TModelType>(IMapperConfigurationExpression config) where TDtoType : MobileSeriennummerDto where TModelType : Seriennummer
        {
            // Only the model-to-DTO direction is configured here, turning ArtikelKey into the
            // DTO's LagerArtikelKey.
            config.CreateMap<TModelType, TDtoType>()
                .ForMember(d => d.Key, opt => opt.MapFrom(model => new LagerArtikelKey(model.ArtikelKey)));
        }

        private static void AddVorgabePlatz<TDtoType, TModelType>(IMapperConfigurationExpression config) where TDtoType : MobileVorgabeDto where TModelType : Vorgabe
        {
            // Both fields are read from the one composite Key, so a null Key sets ArtikelKey and
            // WarenlagerKey to 0 together.
            config.CreateMap<TDtoType, TModelType>()
                .ForMember(m => m.ArtikelKey, opt => opt.MapFrom(dto => dto.Key != null ? dto.Key.kArtikel : 0))
                .ForMember(m => m.WarenlagerKey, opt => opt.MapFrom(dto => dto.Key != null ? dto.Key.kWarenlager : 0));
            // Constructor order is warehouse first, then article.
            config.CreateMap<TModelType, TDtoType>()
                .ForMember(d => d.Key, opt => opt.MapFrom(model => new CYLATRO.Data.Contracts.Keys.VorgabePlatzKey(model.WarenlagerKey, model.ArtikelKey)));
        }

        private static void AddZustand<TDtoType, TModelType>(IMapperConfigurationExpression config) where TDtoType : MobileZustandDto where TModelType : Zustand
        {
            // A null ZustandKey gives Key 0; the reverse map wraps Key back into a ZustandKey.
            config.CreateMap<TDtoType, TModelType>()
                .ForMember(m => m.Key, opt => opt.MapFrom(dto => dto.ZustandKey != null ? dto.ZustandKey.kZustand : 0));
            config.CreateMap<TModelType, TDtoType>()
                .ForMember(d => d.ZustandKey, opt => opt.MapFrom(model => new ZustandKey(model.Key)));
        }
    }
}
