using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Base of the domain models: change notification from <see cref="ObservableObject"/> and the
    /// dispose pattern, in which subclasses remove their event subscriptions.
    /// </summary>
    public abstract class DomainModel : ObservableObject, IDomainModel, IDisposable
    {
        ~DomainModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
