/*
 * Exposes the MvvmLight SimpleIoc default container, as one shared instance, behind the core
 * service provider interface. Every lookup and registration goes to SimpleIoc.Default, so this
 * wrapper keeps no state of its own. Each registration method first removes any existing
 * registration for the same key, so a later call replaces an earlier one.
 */
using GalaSoft.MvvmLight.Ioc;
using System;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public sealed class ServiceProvider : Core.IServiceProvider
    {
        public static ServiceProvider Instance
        {
            get
            {
                return InstanceValue;
            }
        }

        /// <summary>
        /// Created eagerly and only once; the private constructor stops other code from making a
        /// second instance.
        /// </summary>
        private static readonly ServiceProvider InstanceValue = new ServiceProvider();

        private ServiceProvider() { }
    
        public object GetInstance(Type serviceType)
        {
            return SimpleIoc.Default.GetInstance(serviceType);
        }

        public TService GetInstance<TService>()
        {
            return SimpleIoc.Default.GetInstance<TService>();
        }

        /// <summary>
        /// Checks registration first and returns default, which is null for reference types,
        /// instead of asking the container for a type it does not know.
        /// </summary>
        public TService GetInstanceOrNull<TService>()
        {
            if (IsRegistered<TService>())
            {
                return GetInstance<TService>();
            }
            else
            {
                return default(TService);
            }
        }

        /// <summary>
        /// Each call builds a fresh instance that the container does not keep for later GetInstance
        /// calls.
        /// </summary>
        public object GetInstanceWithoutCaching(Type serviceType)
        {
            return SimpleIoc.Default.GetInstanceWithoutCaching(serviceType);
        }

        public TService GetInstanceWithoutCaching<TService>()
        {
            return SimpleIoc.Default.GetInstanceWithoutCaching<TService>();
        }

        public void Register<TClass>() where TClass : class
        {
            SimpleIoc ioc = SimpleIoc.Default;

            if (IsRegistered<TClass>())
            {
                ioc.Unregister<TClass>();
            }

            SimpleIoc.Default.Register<TClass>();
        }

        public void Register<TClass>(Func<TClass> factory) where TClass : class
        {
            SimpleIoc ioc = SimpleIoc.Default;

            if (IsRegistered<TClass>())
            {
                ioc.Unregister<TClass>();
            }

            SimpleIoc.Default.Register<TClass>(factory);
        }

        /// <summary>
        /// Only the interface key is checked and removed, so the new class mapping replaces
        /// whatever the interface was bound to before.
        /// </summary>
        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            SimpleIoc ioc = SimpleIoc.Default;

            if (IsRegistered<TInterface>())
            {
                ioc.Unregister<TInterface>();
            }

            ioc.Register<TInterface, TClass>();
        }

        public bool IsRegistered<T>()
        {
            return SimpleIoc.Default.IsRegistered<T>();
        }

        public bool ContainsCreated<T>()
        {
            return SimpleIoc.Default.ContainsCreated<T>();
        }
    }
}
