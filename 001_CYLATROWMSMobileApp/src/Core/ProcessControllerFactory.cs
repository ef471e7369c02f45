/*
 * Creates process controllers of a requested type by delegating to the base class's
 * service-provider-backed instance creation.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ProcessControllerFactory : InstanceFactoryBase
    {
        public ProcessControllerFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        {
        }

        public TControllerType CreateProcessController<TControllerType>() where TControllerType : class, IProcessController
        {
            return CreateInstance<TControllerType>();
        }
    }
}
