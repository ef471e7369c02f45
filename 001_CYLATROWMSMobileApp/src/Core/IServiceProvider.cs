/*
 * Dependency container contract: types are registered by class, by factory delegate or by
 * interface-to-class mapping, and resolved by Type or by generic parameter.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IServiceProvider
    {
        #region GetInstance

        object GetInstance(Type serviceType);
        TService GetInstance<TService>();
        TService GetInstanceOrNull<TService>();

        #endregion

        #region GetInstanceWithoutCaching

        object GetInstanceWithoutCaching(Type serviceType);
        TService GetInstanceWithoutCaching<TService>();

        #endregion

        #region Register

        void Register<TClass>() where TClass : class;
        /// <summary>
        /// The Func&lt;TClass&gt; factory supplies the TClass instances for this registration.
        /// </summary>
        void Register<TClass>(Func<TClass> factory) where TClass : class;
        /// <summary>
        /// The constraint TClass : class, TInterface makes the compiler reject any class that does
        /// not implement the interface.
        /// </summary>
        void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface;

        #endregion

        #region IsRegistered

        bool IsRegistered<T>();

        #endregion
    }
}
