using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// All access to domain model sane by having the domain in all controller
    /// </summary>
    public interface IAuthorizationController
    {
        /// <summary>
        /// Gets the authorization domain.
        /// </summary>
        /// <value>
        /// The authorization domain.
        /// </value>
        IAuthorizationDomain AuthorizationDomain { get; }
    }
}
