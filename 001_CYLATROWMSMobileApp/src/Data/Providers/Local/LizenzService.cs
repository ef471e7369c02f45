/*
 * Builds the client's license set locally. Both licenses start active, and the MHD, batch and
 * serial number license is switched off only when the current user name is the fixed value checked
 * below. The token overload hands the synchronous GetLizenzen to DelayedTask.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Service;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LizenzService : Service, ILizenzService
    {
        public LizenzService(
            IDataProvider dataProvider,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<ClientLizenzen> GetLizenzen(CancellationToken cancellationToken)
        {
            // The method group refers to the parameterless overload, not to this method.
            return DelayedTask(cancellationToken, GetLizenzen);
        }
        
        /// <summary>
        /// Gibt eine Collection aller nutzungsfähigen Lizenzen für den Client zurück.
        /// </summary>
        /// <returns>Eine Collection an Lizenzen</returns>
        public ClientLizenzen GetLizenzen()
        {
            // A fresh object is built on each call, so changing Active on one result does not
            // carry over to later calls.
            var lizenzen = new ClientLizenzen
            {
                MdeLizenz = new Lizenz { Active = true },
                MhdChargenSeriennummernLizenz = new Lizenz { Active = true }
            };

            // Lizenzen für die alternative, hardcodierte Fake-Authentifizierung
            if (CurrentUserName().Equals("ohneMhdLizenz"))
            {
                // The check is case sensitive, and any other user name keeps both licenses active.
                lizenzen.MhdChargenSeriennummernLizenz.Active = false;
            }

            return lizenzen;
        }
    }
}
