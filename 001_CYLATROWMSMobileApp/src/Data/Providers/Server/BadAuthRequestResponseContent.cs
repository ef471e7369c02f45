/*
 * Holds the error and error_description fields of a JSON response body, mapped to properties
 * through Newtonsoft JsonProperty names.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server {
    [ExcludeFromCodeCoverage]
    public class BadAuthRequestResponseContent {
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        [JsonProperty( PropertyName = "error_description")]
        public string ErrorDescription { get; set; }
    }
}
