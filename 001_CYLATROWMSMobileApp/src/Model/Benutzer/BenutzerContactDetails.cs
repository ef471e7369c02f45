/*
 * Adds an email address, a company, a phone number and an authentication id to a user. Each value
 * is stored in a backing field through Set, as the base properties are.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public class BenutzerContactDetails : Benutzer
    {
        #region Properties

        private string email;

        public string Email
        {
            get => email;
            set => Set(ref email, value, false, nameof(Email));
        }

        private string firma;

        public string Firma
        {
            get => firma;
            set => Set(ref firma, value, false, nameof(Firma));
        }

        private string telefon;

        public string Telefon
        {
            get => telefon;
            set => Set(ref telefon, value, false, nameof(Telefon));
        }

        private string authId;

        /// <summary>
        /// Stored like the other contact values; nothing in this class reads it.
        /// </summary>
        public string AuthId
        {
            get => authId;
            set => Set(ref authId, value, false, nameof(AuthId));
        }

        #endregion Properties
    }
}
