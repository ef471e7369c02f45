/*
 * Serves as the base for local, in-memory data services. It holds the data provider, the settings
 * and the localization provider, and checks each for null at construction. DelayedTask simulates
 * server latency by running work on a thread-pool task after the provider's configured delay. The
 * permission list is derived from the last-login user name stored in settings, and the warehouse
 * options come from the same name. CheckResult turns null or empty results into a localized
 * NotFoundException.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung.MobileRechtKey;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class Service
    {
        #region Constructors
        public Service(IDataProvider dataProvider, CYLATRO.WMS.MobileApp.Service.ISettingsData settingsData, ILocalizationProvider localizationProvider)
        {
            DataProvider = dataProvider ?? throw new ArgumentNullException(nameof(dataProvider));
            SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }
        #endregion

        #region Properties
        protected IDataProvider DataProvider { get; }
        protected CYLATRO.WMS.MobileApp.Service.ISettingsData SettingsData { get; }
        protected ILocalizationProvider LocalizationProvider { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs on the thread pool, waits DataProvider.ResponseDelayInMs and only then calls the
        /// action. If the token is cancelled during the wait, the task ends with an exception and
        /// the action never runs. Exceptions thrown by the action, such as NotFoundException from
        /// CheckResult, fault the returned task.
        /// </summary>
        protected Task<T> DelayedTask<T>(CancellationToken cancellationToken, Func<T> action) => Task.Run(() =>
        {
            Task.Delay(DataProvider.ResponseDelayInMs, cancellationToken).Wait(cancellationToken);
            return action();
        });

        /// <summary>
        /// Returns true only if every EAN matches at least one position that is not yet fully
        /// delivered (MengeGeliefert &lt; Menge). An empty EAN array returns true. Example:
        /// position A has Menge 5 and MengeGeliefert 5, position B has Menge 5 and MengeGeliefert
        /// 2; an EAN that matches only A gives false.
        /// </summary>
        protected bool BestellungIsOpenAndMatchesAllEans(LieferantenBestellungForFake bestellung, string[] artikelEanArray)
        {
            foreach (var ean in artikelEanArray)
            {
                var found = false;
                foreach (var position in bestellung.Artikel.Where(a => a.MengeGeliefert < a.Menge))
                {
                    if (DataProvider.ArtikelMatchesKeyword(position, ean, false, true))
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }
            return true;
        }

        protected string CurrentUserName()
        {
            // Login sets this name, and every permission check and option lookup keys on it.
            return SettingsData.CurrentMobileServer.LastLoginUserName;
        }

        /// <summary>
        /// A non-list object is only checked for null, because the `as IList` cast yields null and
        /// null never equals 0. Lists fail when they have zero elements.
        /// </summary>
        protected void CheckResult(object result)
        {
            if (result == null || (result as IList)?.Count == 0)
            {
                throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
            }
        }

        /// <summary>
        /// Builds tiered permissions from the current user name, and calls Equals on it, so the
        /// name must be non-null. "ohneRechte" gets an empty list, "basisRechte" stops after the 14
        /// basic rights, and other names add 8 extended rights plus the name-dependent ones below.
        /// Example: "admin" gets 14 + 8 + 3 + SelectPlatzByTouch = 26, while "nurDirektUmlagern"
        /// lacks SammelUmlagerungLagerStrecke.
        /// </summary>
        protected List<Berechtigung> GetBenutzerRechte()
        {
            var list = new List<Berechtigung>();

            if (!CurrentUserName().Equals("ohneRechte"))
            {
                list.Add(CreateRecht(InfoDialog));
                list.Add(CreateRecht(Minusbuchung));
                list.Add(CreateRecht(Plusbuchung));
                list.Add(CreateRecht(Umlagerung));
                list.Add(CreateRecht(SammelUmlagerung));
                list.Add(CreateRecht(Nachschub));
                list.Add(CreateRecht(Einlagerung));
                list.Add(CreateRecht(Wareneingang));
                list.Add(CreateRecht(FreierWareneingang));
                list.Add(CreateRecht(Sammelkommissionierung));
                list.Add(CreateRecht(Inventur));
                list.Add(CreateRecht(BoxenFuellen));
                list.Add(CreateRecht(RollendeKommissionierung));
                list.Add(CreateRecht(Artikelzustand));

                if (!CurrentUserName().Equals("basisRechte"))
                {
                    list.Add(CreateRecht(EinlagerungKomplettenPlatz));
                    list.Add(CreateRecht(InventurOhneReihenfolge));
                    list.Add(CreateRecht(SammelkommissionierungFehlbestandAusbuchen));
                    list.Add(CreateRecht(SammelkommissionierungMengeNichtReservieren));
                    list.Add(CreateRecht(SammelUmlagerungKomplettenPlatz));
                    list.Add(CreateRecht(SammelUmlagerungKomplettenWagen));
                    list.Add(CreateRecht(RollendeKommissionierungFehlbestandAusbuchen));
                    list.Add(CreateRecht(RollendeKommissionierungMengeNichtReservieren));

                    if (!CurrentUserName().Equals("nurDirektUmlagern"))
                    {
                        list.Add(CreateRecht(SammelUmlagerungLagerStrecke));
                    }

                    if (!CurrentUserName().Equals("nurStreckenlager"))
                    {
                        list.Add(CreateRecht(SammelUmlagerungLagerDirekt));
                    }

                    if (!CurrentUserName().Equals("keineWorkflows"))
                    {
                        list.Add(CreateRecht(ManuelleWorkflows));
                    }

                    if (CurrentUserName().Equals("pickenOhneScan") || CurrentUserName().Equals("admin"))
                    {
                        list.Add(CreateRecht(SelectPlatzByTouch));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Rebuilds the whole list on each call and compares the integer Key with the enum value
        /// cast to int.
        /// </summary>
        protected bool HasRecht(Berechtigung.MobileRechtKey recht) => GetBenutzerRechte().Any(b => b.Key == (int)recht);

        /// <summary>
        /// Dereferences the user returned by GetUser directly, so the current name must resolve to
        /// a known user.
        /// </summary>
        protected ClientWarenLagerOptions GetOptions() => DataProvider.GetUser(CurrentUserName()).Options;

        /// <summary>
        /// Stores the enum as an int Key; HasRecht and the session info cast it back.
        /// </summary>
        private Berechtigung CreateRecht(Berechtigung.MobileRechtKey key) => new Berechtigung { Key = (int)key };

        #endregion
    }
}
