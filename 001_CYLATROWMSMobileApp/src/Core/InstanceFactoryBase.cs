/*
 * Gives derived factories a way to create objects through the injected IServiceProvider, using its
 * GetInstanceWithoutCaching call. The untyped overload returns whatever that call yields without
 * checking it. The generic overload rejects a null result or one of the wrong type with an
 * InvalidOperationException.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public abstract class InstanceFactoryBase
    {
        private readonly IServiceProvider instanceFactory;
        
        protected InstanceFactoryBase(IServiceProvider instanceFactory)
        {
            this.instanceFactory = instanceFactory ?? throw new ArgumentNullException(nameof(instanceFactory));
        }
        
        /// <summary>
        /// Only the argument is validated here; a null or unexpected result passes straight to the
        /// caller.
        /// </summary>
        protected object CreateInstance(Type instanceType)
        {
            if (instanceType == default(Type))
            {
                throw new ArgumentNullException(nameof(instanceType));
            }
            
            return instanceFactory.GetInstanceWithoutCaching(instanceType);
        }
        
        protected TInstanceType CreateInstance<TInstanceType>() where TInstanceType : class
        {
            var instance = instanceFactory.GetInstanceWithoutCaching(typeof(TInstanceType));
            
            if (instance == null)
            {
                throw new InvalidOperationException($"could not resolve instance of type '{typeof(TInstanceType)}'");
            }
            
            // This check guards against a provider that returns an object not assignable to the
            // requested type, for example a registration mapped to an unrelated class.
            if (!(instance is TInstanceType))
            {
                throw new InvalidOperationException(
                    $"instance does not have expected type, expected '{typeof(TInstanceType)}' but was '{instance.GetType()}'");
            }
            
            return (TInstanceType)instance;
        }
    }
}
