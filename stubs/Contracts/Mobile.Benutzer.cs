// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System.Collections.Generic;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lizenz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer
{
    public class MobileBenutzerDto
    {
        public string Name { get; set; }

        public string LoginName { get; set; }
    }

    public class MobileBenutzerContactDetailsDto : MobileBenutzerDto
    {
        public string Email { get; set; }

        public string Firma { get; set; }

        public string Telefon { get; set; }

        public string AuthId { get; set; }
    }

    /// <summary>
    /// What the server answers on login and on the token check.
    /// </summary>
    public class MobileSessionInfoDto
    {
        /// <summary>
        /// Numbers of the rights the user holds.
        /// </summary>
        public List<int> BenutzerRechte { get; set; }

        public MobileMdeLizenzDto Lizenzen { get; set; }

        public MobileClientWarenLagerOptionsDto Optionen { get; set; }

        public MobileBenutzerContactDetailsDto BenutzerContactDetails { get; set; }
    }
}
