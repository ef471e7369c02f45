/*
 * Holds a user's display name and login name, and compares users by login name.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public class Benutzer : ObservableObject
    {
        #region Properties

        private string name;

        public string Name
        {
            get => name;
            set => Set(ref name, value, false, nameof(Name));
        }

        private string loginName;

        public string LoginName
        {
            get => loginName;
            set => Set(ref loginName, value, false, nameof(LoginName));
        }

        #endregion Properties
        
        #region Methods

        /// <summary>
        /// Equal only when the other user's LoginName is non-null and matches, so two users whose
        /// LoginName is null are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Benutzer otherBenutzer)
            {
                return otherBenutzer.LoginName != null && otherBenutzer.LoginName.Equals(LoginName);
            }
            return false;
        }

        public override string ToString()
        {
            // Login "lager1" and name "Lager" give "lager1 - Lager".
            return $"{LoginName} - {Name}";
        }

        #endregion Methods
    }
}
