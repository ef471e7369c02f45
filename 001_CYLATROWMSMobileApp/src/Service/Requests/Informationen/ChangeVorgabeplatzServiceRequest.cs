/*
 * Builds a Vorgabe for one article and sends it to IVorgabeplatzService.ChangeVorgabeplatz,
 * returning the Vorgabe the service yields. ArtikelId must be set before either SetVorgabe
 * overload is called, because each overload copies ArtikelId into the new Vorgabe at that moment.
 * The Vorgabe property can only be replaced through these overloads.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class ChangeVorgabeplatzServiceRequest : ServiceObjectRequest<Vorgabe>, IChangeVorgabeplatzServiceRequest
    {
        public ChangeVorgabeplatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Vorgabe Vorgabe { get; private set; }
        
        public int ArtikelId { get; set; }

        #region Methods

        /// <summary>
        /// Targets a storage area and leaves LagerPlatzName unset. Example: if ArtikelId is still 0
        /// here, ArtikelKey stays 0 even when ArtikelId is set to 42 later, and FetchObject then
        /// sends 42 with a Vorgabe keyed to 0.
        /// </summary>
        public void SetVorgabe(Model.WarenLagerBereich.WarenLagerBereich warenLagerBereich)
        {
            Vorgabe = new Vorgabe
            {
                ArtikelKey = ArtikelId,
                LagerBereich = warenLagerBereich
            };
        }
        
        /// <summary>
        /// Targets a single place by name and leaves LagerBereich unset; the name is stored exactly
        /// as given.
        /// </summary>
        public void SetVorgabe(string lagerPlatzName)
        {
            Vorgabe = new Vorgabe
            {
                ArtikelKey = ArtikelId,
                LagerPlatzName = lagerPlatzName
            };
        }

        #endregion

        #region Core logic

        /// <summary>
        /// If GetInstanceOrNull yields null, the ?. returns a null task instead of calling the
        /// service.
        /// </summary>
        protected override Task<Vorgabe> FetchObject()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IVorgabeplatzService>()?
                   .ChangeVorgabeplatz(CancellationTokenSource.Token, ArtikelId, Vorgabe);
        }

        #endregion
    }
}
