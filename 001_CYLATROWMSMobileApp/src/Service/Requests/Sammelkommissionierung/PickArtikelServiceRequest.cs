/*
 * Reuses Kommissionierung.PickArtikelServiceRequest unchanged and only adds the batch-picking
 * interface. The base name must be qualified because both classes are called
 * PickArtikelServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class PickArtikelServiceRequest : Kommissionierung.PickArtikelServiceRequest, IPickArtikelServiceRequest
    {
        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
