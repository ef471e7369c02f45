using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        private void CreateArtikelMap<TDtoType, TModelType>()
            where TDtoType : MobileArtikelDto
            where TModelType : Model.Artikel.Artikel
        {
            _mapperConfig.CreateMap<TDtoType, TModelType>()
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

            _mapperConfig.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        private void CreateArtikelInBoxMap<TDtoType, TModelType>()
            where TDtoType : MobileArtikelInBox
            where TModelType : Model.Artikel.ArtikelInBox
        {
            _mapperConfig.CreateMap<TDtoType, TModelType>()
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

            _mapperConfig.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        private void CreateArtikelAufWarenLagerPlatzItemMap<TDtoType, TModelType>()
            where TDtoType : MobileArtikelAufWarenLagerPlatzItem
            where TModelType : Model.Artikel.ArtikelAufWarenLagerPlatzItem
        {
            _mapperConfig.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore());

            _mapperConfig.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        private void CreateArtikelFromBestellungMap<TDtoType, TModelType>()
            where TDtoType : MobileArtikelFromBestellungDto
            where TModelType : Model.Artikel.ArtikelFromBestellung
        {
            _mapperConfig.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.CountInStock, opt => opt.Ignore());

            _mapperConfig.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }

        private void CreateArtikelWarehousedMap<TDtoType, TModelType>()
            where TDtoType : MobileArtikelWarehousedDto
            where TModelType : Model.Artikel.ArtikelWarehoused
        {
            _mapperConfig.CreateMap<TDtoType, TModelType>()
                .ForMember(
                    model => model.Key,
                    opt => opt.MapFrom(dto => dto.ArtikelKey != null ? dto.ArtikelKey.kArtikel : 0))
                .ForMember(model => model.ArtikelImage, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe1, opt => opt.Ignore())
                .ForMember(model => model.QuantityPerUnitStufe2, opt => opt.Ignore());

            _mapperConfig.CreateMap<TModelType, TDtoType>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
        }
    }
}
