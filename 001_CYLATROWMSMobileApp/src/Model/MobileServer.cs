using System;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// A mobile server the app can log in to, with the token and the data of the last user; kept
    /// in the settings storage. Identifier stays the same when name or address change.
    /// </summary>
    public class MobileServer
    {
        #region Properties

        public Guid Identifier { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Url { get; set; }

        public string Version { get; set; }

        public string Token { get; set; }

        public string LastLoginUserName { get; set; }

        public string LastLoginUserDisplayName { get; set; }

        public string LastLoginUserEmail { get; set; }

        public string LastLoginUserFirma { get; set; }

        public string LastLoginUserTelefon { get; set; }

        public string LastLoginUserAuthId { get; set; }

        #endregion Properties

        /// <summary>
        /// A copy with the same values and Identifier, to be edited apart from the stored entry.
        /// </summary>
        public MobileServer Copy() => (MobileServer)MemberwiseClone();
    }
}
