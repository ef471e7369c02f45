using System;
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// All calls from the platform need to go through this interface.
    /// Platform need to implement all services needed via IOC
    /// </summary>
    public interface IMobileClientConsumer
    {
        /// <summary>
        /// Gets the service provider (IOC) to receive all needed services
        /// </summary>
        IServiceProvider GetServiceProvider();

        /// <summary>
        /// Registers the services
        /// </summary>
        void RegisterServices();

        /// <summary>
        /// Overrides the interfaces dependencies initialization to set the mobile's ViewModelBase.CultureInfo accordingly.
        /// </summary>
        void InitializeCultureInfo();

        /// <summary>
        /// Called with the page mapper so the platform registers every page key before navigation
        /// resolves one.
        /// </summary>
        void RegisterPages(IPageMapper pageMapper);
    }
}
