// Stand-in for the warehouse's mobile server: the pieces the endpoints in Program.cs share (the host
// services the app's demo data provider asks for, reading and answering transfer objects).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileServer
{
    /// <summary>
    /// The server keeps no device settings: every load answers the default, saves are dropped.
    /// </summary>
    public class NullStorage : IStorage
    {
        public bool LoadBool(string key, bool defaultValue = false) => defaultValue;
        public int LoadInt(string key, int defaultValue = 0) => defaultValue;
        public string LoadString(string key, string defaultValue = null) => defaultValue;
        public TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class => null;
        public void SaveBool(string key, bool value) { }
        public void SaveInt(string key, int value) { }
        public void SaveString(string key, string value) { }
        public void SaveObject(string key, object value) { }
    }

    public class ConsoleLogger : ILogger
    {
        public void Log(string message, params object[] args)
        {
            Console.WriteLine(args.Length > 0 ? string.Format(message, args) : message);
        }

        public void Log(Exception exception, string message, params object[] args)
        {
            Log(message, args);
            Console.WriteLine(exception);
        }
    }

    /// <summary>
    /// The app's service lookup for the Local services (UserService asks it for the licence and
    /// option services); holds the instances it is given.
    /// </summary>
    public class ServiceRegistry : CYLATRO.WMS.MobileApp.Core.IServiceProvider
    {
        private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public object GetInstance(Type serviceType) => factories.TryGetValue(serviceType, out var factory) ? factory() : null;
        public TService GetInstance<TService>() => (TService)GetInstance(typeof(TService));
        public TService GetInstanceOrNull<TService>() => GetInstance<TService>();
        public object GetInstanceWithoutCaching(Type serviceType) => GetInstance(serviceType);
        public TService GetInstanceWithoutCaching<TService>() => GetInstance<TService>();
        public void Register<TClass>() where TClass : class => throw new NotSupportedException();
        public void Register<TClass>(Func<TClass> factory) where TClass : class => factories[typeof(TClass)] = factory;
        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface => throw new NotSupportedException();
        public bool IsRegistered<T>() => factories.ContainsKey(typeof(T));
    }

    public static class Transfer
    {
        /// <summary>
        /// The app's own maps (DataMapper), used in the other direction: model to transfer object.
        /// </summary>
        public static IMapper Mapper { get; set; }

        /// <summary>
        /// The app's maps, plus the model-to-transfer maps of answers the app only reads.
        /// </summary>
        public static void ConfigureMapper(IMapperConfigurationExpression cfg)
        {
            new DataMapper().ConfigureMapper(cfg);
            // Answers the app maps from DTO to model only (DataMapper.Artikel.cs AddArtikelWithZustandAufWarenLagerPlatz,
            // AddArtikelError; DataMapper.Plaetze.cs AddDatetimeDataPreview); the article key as its other maps write it.
            cfg.CreateMap<ArtikelWithZustandAufWarenLagerPlatzItem, MobileArtikelWithZustandAufWarenLagerPlatzItem>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
            cfg.CreateMap<ArtikelError, MobileArtikelErrorDto>()
                .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
            cfg.CreateMap<DatetimeDataPreview, MobileDatetimeDataPreviewDto>();
        }

        /// <summary>
        /// Newtonsoft, as the client reads and writes its JSON.
        /// </summary>
        public static IResult Json(object value, int statusCode = 200) => Results.Content(JsonConvert.SerializeObject(value), "application/json; charset=utf-8", null, statusCode);

        /// <summary>
        /// For calls without a result: the client only looks for 200.
        /// </summary>
        public static async Task<IResult> Done(Task call)
        {
            await call;
            return Results.Ok();
        }

        /// <summary>
        /// The client counts a delete as done on 200 only.
        /// </summary>
        public static IResult Deleted(bool deleted) => deleted ? Results.Ok() : Results.NotFound();

        /// <summary>
        /// Reads a request body the client wrote as TDto and maps it to the model the Local service takes.
        /// </summary>
        public static async Task<TModel> Read<TDto, TModel>(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
            {
                return Mapper.Map<TDto, TModel>(JsonConvert.DeserializeObject<TDto>(await reader.ReadToEndAsync()));
            }
        }

        /// <summary>
        /// A licence server's stand-in refuses every licence, whatever the demo provider grants.
        /// </summary>
        public static ClientLizenzen Refused(ClientLizenzen lizenzen)
        {
            if (lizenzen != null)
            {
                lizenzen.MdeLizenz.Active = false;
                lizenzen.MhdChargenSeriennummernLizenz.Active = false;
            }

            return lizenzen;
        }

        /// <summary>
        /// The Local service answers stock grouped per article (MhdChargen); the server sends one
        /// row per batch/best-before date, each with the group's own values, for the client to group.
        /// </summary>
        public static async Task<List<T>> Rows<T>(Task<List<T>> call) where T : ArtikelAufPlatzMitMhdChargen, new()
            => (await call).SelectMany(group => group.MhdChargen.Select(mhdCharge =>
            {
                var row = new T();
                row.AssignValuesFrom(group);
                row.MengeAktuell = mhdCharge.MengeAktuell;
                row.MengeAufPickliste = mhdCharge.MengeAufPickliste;
                row.Mhd = mhdCharge.Mhd;
                row.ChargeNummer = mhdCharge.ChargeNummer;
                return row;
            })).ToList();

        /// <summary>
        /// The Local service answers stored articles grouped per article; the server sends one row
        /// per place, for the client to group.
        /// </summary>
        public static async Task<List<ArtikelWarehoused>> Rows(Task<List<ArtikelMitEinlagerungen>> call)
            => (await call).SelectMany(artikel => artikel.EinlagerungInfos.Select(info =>
            {
                var row = new ArtikelWarehoused();
                row.AssignValuesFrom(artikel);
                row.MengeAktuell = info.MengeAktuell;
                row.LagerPlatzName = info.LagerPlatzName;
                return row;
            })).ToList();
    }

    /// <summary>
    /// Answers a Local service call with the transfer object the client reads (TDto).
    /// </summary>
    public static class Dto<TDto>
    {
        public static async Task<IResult> From<TModel>(Task<TModel> call)
        {
            try
            {
                return Transfer.Json(Transfer.Mapper.Map<TModel, TDto>(await call));
            }
            catch (ForbiddenContentException exception) when (exception.Content != null)
            {
                // The client reads a refusal's content as this answer's transfer object; a refused
                // booking carries its result in ReturnObjekt.
                var content = exception.Content is SammelBuchungActionResult buchungResult ? buchungResult.ReturnObjekt : exception.Content;
                exception.Content = content is TModel model ? Transfer.Mapper.Map<TModel, TDto>(model) : null;
                throw;
            }
        }
    }
}
