/*
 * Base for the server data services: it fetches JSON over an HTTP REST client, deserializes it
 * with Json.NET into DTO types and maps those DTOs to app model types with AutoMapper. Derived
 * services only build a relative URL and choose the model/DTO type pairs. The read helpers return
 * null when the reply or the deserialized DTO is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public abstract class RestClientService
    {
        private readonly IServiceProvider serviceProvider;

        protected RestClientService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        /// <summary>
        /// Resolved anew from the service provider on every access instead of being stored in a
        /// field.
        /// </summary>
        protected IHttpRestClient RestClient => serviceProvider.GetInstance<IHttpRestClient>();

        protected IMapper DataMapper => serviceProvider.GetInstance<IMapper>();

        protected IServiceProvider ServiceProvider => serviceProvider;

        /// <summary>
        /// A null reply, or a body that deserializes to null such as the JSON literal null, yields
        /// null instead of a mapped model.
        /// </summary>
        protected async Task<TModelType> GetObject<TModelType, TDtoType>(CancellationToken cancellationToken, string url)
            where TModelType : class
            where TDtoType : class
        {
            var result = await RestClient.Get(cancellationToken, url);
            TDtoType dtoObject = null;
            if (result != null)
            {
                dtoObject = JsonConvert.DeserializeObject<TDtoType>(result);
            }

            if (dtoObject != null)
            {
                return DataMapper.Map<TModelType>(dtoObject);
            }

            return null;
        }

        /// <summary>
        /// Accepts a body that is either one object or a JSON array; when the single-object parse
        /// throws, the body is reparsed as a list and the first element matching the predicate is
        /// used, or null if none match.
        /// </summary>
        protected async Task<TModelType> GetObjectFromObjectOrList<TModelType, TDtoType>(CancellationToken cancellationToken, string url, Func<TDtoType, bool> findObjectInList)
            where TModelType : class
            where TDtoType : class
        {
            var result = await RestClient.Get(cancellationToken, url);
            TDtoType dtoObject = null;
            if (result != null)
            {
                try
                {
                    dtoObject = JsonConvert.DeserializeObject<TDtoType>(result);
                }
                catch (Exception)
                {
                    // Any exception from the first parse leads here, and an error from this second
                    // parse is not caught and reaches the caller.
                    var dtoList = JsonConvert.DeserializeObject<List<TDtoType>>(result);
                    dtoObject = dtoList == null ? null : dtoList.FirstOrDefault(findObjectInList);
                }
            }

            if (dtoObject != null)
            {
                return DataMapper.Map<TModelType>(dtoObject);
            }

            return null;
        }

        /// <summary>
        /// Follows the same null rules as GetObject; an empty JSON array maps to an empty list, not
        /// null.
        /// </summary>
        protected async Task<List<TItemModelType>> GetList<TItemModelType, TItemDtoType>(CancellationToken cancellationToken, string url)
            where TItemModelType : class
            where TItemDtoType : class
        {
            var result = await RestClient.Get(cancellationToken, url);
            List<TItemDtoType> dtoList = null;
            if (result != null)
            {
                dtoList = JsonConvert.DeserializeObject<List<TItemDtoType>>(result);
            }

            if (dtoList != null)
            {
                return DataMapper.Map<List<TItemModelType>>(dtoList);
            }

            return null;
        }

        protected async Task<TResultModelType> PostObject<TResultModelType, TResultDtoType>(CancellationToken cancellationToken, string url)
            where TResultModelType : class
            where TResultDtoType : class
        {
            // Body-less POST: the request type pair is set to string and a null request model is
            // passed through.
            return await PostObject<string, string, TResultModelType, TResultDtoType>(cancellationToken, url, null);
        }

        protected async Task<TResultModelType> PostObject<TRequestModelType, TRequestDtoType, TResultModelType, TResultDtoType>(CancellationToken cancellationToken, string url, TRequestModelType requestModel)
            where TRequestModelType : class
            where TRequestDtoType : class
            where TResultModelType : class
            where TResultDtoType : class
        {
            TResultModelType resultModel;
            try
            {
                // A null request model is allowed for the body-less case; only a supplied model
                // that maps to a null DTO is rejected below.
                var requestDto = DataMapper.Map<TRequestModelType, TRequestDtoType>(requestModel);
                if (requestModel != null && requestDto == null)
                {
                    throw new InvalidOperationException($"{nameof(RestClientService)}.{nameof(PostObject)}: requestDto is null");
                }

                var resultDto = JsonConvert.DeserializeObject<TResultDtoType>(await RestClient.Post(cancellationToken, url, requestDto));
                resultModel = DataMapper.Map<TResultDtoType, TResultModelType>(resultDto);
            }
            catch (ForbiddenContentException exception)
            {
                // When the forbidden reply carries a JSON object body, it is converted to the
                // result DTO, mapped, and stored back into the exception's Content, so callers
                // catching ForbiddenContentException read a model rather than raw JSON; other
                // content is rethrown unchanged.
                if (exception.Content is JObject content)
                {
                    var contentDto = content.ToObject<TResultDtoType>();
                    resultModel = DataMapper.Map<TResultDtoType, TResultModelType>(contentDto);
                    exception.Content = resultModel;
                    // The bare throw keeps the original stack trace while the replaced Content
                    // travels with it.
                    throw;
                }

                throw;
            }

            return resultModel;
        }

        protected async Task<bool> DeleteObject(CancellationToken cancellationToken, string url)
        {
            return await RestClient.Delete(cancellationToken, url);
        }
    }
}
