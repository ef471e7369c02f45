using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// What the server reports for a session after login: the user's rights, options, licences
    /// and contact details.
    /// </summary>
    public class SessionInfo
    {
        #region Properties

        public List<Berechtigung.MobileRechtKey> BenutzerRechte { get; set; }

        public ClientWarenLagerOptions Optionen { get; set; }

        public ClientLizenzen Lizenzen { get; set; }

        public BenutzerContactDetails BenutzerContactDetails { get; set; }

        #endregion Properties
    }
}
