/*
 * Registers AutoMapper maps between mobile transfer objects and app models: two-way maps for
 * articles on the replenishment list, and a one-way map for date-time previews. The generic
 * parameters let one helper register the same rules for any DTO and model subtype pair. Both
 * helpers are private static and take the configuration expression, so they must be called while
 * that configuration is being built.
 */
using AutoMapper;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        private static void CreateArtikelAufNachschublisteMaps<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileArtikelAufNachschubliste
            where TModelType : ArtikelAufNachschubliste
        {
            // Model ArtikelAufNachschubliste mapping
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.ArtikelKey, opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.WarenLagerPlatzKey, opt => opt.MapFrom(dto => dto.WarenLagerPlatzKey != null ? dto.WarenLagerPlatzKey.kWarenLagerPlatz : 0))
                .ForMember(model => model.ArtikelAufWarenlagerPlaetze, opt => opt.Ignore())
                .ForMember(model => model.CanBeDisplayed, opt => opt.Ignore())
                .ForMember(model => model.Image, opt => opt.Ignore());

            // Dto ArtikelAufNachschubliste mapping
            cfg.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new CYLATRO.Data.Contracts.Keys.ArtikelKey(model.Key)))
                .ForMember(dto => dto.WarenLagerPlatzKey, opt => opt.MapFrom(model => new CYLATRO.Data.Contracts.Keys.WarenLagerPlatzKey(model.WarenLagerPlatzKey)));
        }

        /// <summary>
        /// Only DTO to model is registered, with Formatter skipped, so each mapped model keeps its
        /// own formatter.
        /// </summary>
        private static void CreateDatetimeDataPreviewMap<TDtoType, TModelType>(IMapperConfigurationExpression cfg)
            where TDtoType : MobileDatetimeDataPreviewDto
            where TModelType : DatetimeDataPreview
        {
            // Model DatetimeDataPreview mapping
            cfg.CreateMap<TDtoType, TModelType>()
                .ForMember(model => model.Formatter, opt => opt.Ignore());
        }
    }
}
