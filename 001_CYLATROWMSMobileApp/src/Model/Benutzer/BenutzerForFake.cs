/*
 * Adds a warehouse options object to a user and has no further behavior.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public class BenutzerForFake : Benutzer
    {
        #region Properties

        public ClientWarenLagerOptions Options { get; set; }

        #endregion
    }
}
