/*
 * Declares registering a container type under a string page key, a contract that
 * INavigationService inherits.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IPageMapper
    {
        void RegisterPage(string pageKey, Type containerType);
    }
}
