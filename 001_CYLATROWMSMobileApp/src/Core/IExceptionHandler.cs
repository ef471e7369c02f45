/*
 * Contract for a single sink that receives exceptions to handle.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IExceptionHandler
    {
        void HandleException(Exception exception);
    }
}
