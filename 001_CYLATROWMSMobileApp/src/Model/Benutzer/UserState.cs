/*
 * Keeps the logged-in user's name, rights, licences and warehouse options. Every read and write of
 * these takes one private lock. Login and Logout change several values within a single lock hold,
 * so no reader sees a name without the login flag or a half-cleared state. The property setters
 * lock again inside those methods, which the reentrant lock statement allows.
 */
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public class UserState : ObservableObject, IUserState
    {
        #region Fields

        private readonly object lockObject = new object();
        
        private string username;
        private bool isLoggedIn;
        private List<Berechtigung.MobileRechtKey> rechte;
        private ClientWarenLagerOptions options;
        private ClientLizenzen lizenzen;

        #endregion
        
        #region Properties

        public string Username
        {
            get
            {
                lock (lockObject)
                {
                    return username;
                }
            }
            private set
            {
                lock (lockObject)
                {
                    Set(ref username, value, false, nameof(Username));
                }
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                lock (lockObject)
                {
                    return isLoggedIn;
                }
            }
            private set
            {
                lock (lockObject)
                {
                    Set(ref isLoggedIn, value, false, nameof(IsLoggedIn));
                }
            }
        }

        public List<Berechtigung.MobileRechtKey> Rechte
        {
            get
            {
                lock (lockObject)
                {
                    return rechte;
                }
            }

            set
            {
                lock (lockObject)
                {
                    Set(ref rechte, value, false, nameof(Rechte));
                }
            }
        }

        public ClientLizenzen Lizenzen
        {
            get
            {
                lock (lockObject)
                {
                    return lizenzen;
                }
            }
            set
            {
                lock (lockObject)
                {
                    Set(ref lizenzen, value, false, nameof(Lizenzen));
                }
            }
        }

        public ClientWarenLagerOptions Options
        {
            get
            {
                lock (lockObject)
                {
                    return options;
                }
            }
            set
            {
                lock (lockObject)
                {
                    Set(ref options, value, false, nameof(Options));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null username throws ArgumentNullException before any value changes, so the previous
        /// state stays intact.
        /// </summary>
        public void Login(string username)
        {
            lock (lockObject)
            {
                Username = username ?? throw new ArgumentNullException(nameof(username));
                IsLoggedIn = true;
            }
        }

        /// <summary>
        /// Clears every value, so HasRight and HasMhdLizenz return false afterwards until new
        /// rights and licences are set.
        /// </summary>
        public void Logout()
        {
            lock (lockObject)
            {
                Username = null;
                IsLoggedIn = false;
                Rechte = null;
                Lizenzen = null;
                Options = null;
            }
        }

        /// <summary>
        /// Returns false when no rights are set; otherwise returns whether the list contains
        /// rechtKey.
        /// </summary>
        public bool HasRight(Berechtigung.MobileRechtKey rechtKey)
        {
            lock (lockObject)
            {
                if (Rechte == null)
                {
                    return false;
                }

                return Rechte.Any(r => r == rechtKey);
            }
        }

        /// <summary>
        /// Returns false when the licences, the batch licence or its Active flag is missing. It
        /// reads the field directly while holding the lock.
        /// </summary>
        public bool HasMhdLizenz()
        {
            lock (lockObject)
            {
                return lizenzen?.MhdChargenSeriennummernLizenz?.Active ?? false;
            }
        }

        #endregion
    }
}
