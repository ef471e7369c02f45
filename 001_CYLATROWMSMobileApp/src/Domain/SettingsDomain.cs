/*
 * Holds the settings state shared by the settings pages and turns their actions into events for
 * SettingsController. The parameterless selection methods only raise the matching overview event.
 * The server-list methods first put the server being edited into MobileServerInProcess and then
 * raise their event. Saving writes MobileServerInProcess through SettingsData before signalling,
 * whereas deleting writes through SettingsData and raises nothing. TestUrl reuses the injected
 * test request with the URL of the server in process.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /**
     * Domain Objekt für den Bereich Settings.
     */
    public class SettingsDomain : DomainModel, ISettingsDomain, IMobileServerDomain, IMobileServerListDomain
    {

        /// <summary>
        /// Raised only after SettingsData.SaveMobileServer has returned.
        /// </summary>
        public event Action OnMobileServerSaved;
        /// <summary>
        /// Carries the original list entry, while MobileServerInProcess holds its copy.
        /// </summary>
        public event Action<CYLATRO.WMS.MobileApp.Model.MobileServer> OnMobileServerInListSelected;
        public event Action OnAddMobileServer;

        /// <summary>
        /// Each overview event has exactly one raising method below. The null-conditional invoke
        /// makes raising an event with no subscriber a no-op.
        /// </summary>
        public event Action OnOverviewServerSelected;
        public event Action OnOverviewLogSelected;
        public event Action OnOverviewSoundsSelected;
        public event Action OnOverviewInputSelected;
        public event Action OnInputMengenEingabeLayoutSelected;
        public event Action OnOverviewDashboardSelected;
        public event Action OnOverviewBluetoothSelected;
        public event Action OnOverviewFeedbackSelected;

        /// <summary>
        /// Publicly settable, unlike the other dependencies, although the constructor still rejects
        /// null.
        /// </summary>
        public ITestIpServiceRequest TestIpServiceRequest { get; set; }
        public CYLATRO.WMS.MobileApp.Service.ISettingsData SettingsData => settingsData;

        private readonly ILogger logger;
        private readonly ISettingsData settingsData;
        private CYLATRO.WMS.MobileApp.Model.MobileServer mobileServerInProcess;

        public SettingsDomain(ITestIpServiceRequest testIpServiceRequest, ISettingsData settingsData, ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.TestIpServiceRequest = testIpServiceRequest ?? throw new ArgumentNullException(nameof(testIpServiceRequest));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }

        /**
         * Aktuell bearbeitete Daten
         */
        public CYLATRO.WMS.MobileApp.Model.MobileServer MobileServerInProcess
        {
            get => mobileServerInProcess;
            set { Set(ref mobileServerInProcess, value); }
        }

        public void OnServerSelected()
        {
            OnOverviewServerSelected?.Invoke();
        }

        public void OnLogSelected()
        {
            OnOverviewLogSelected?.Invoke();
        }

        public void OnSoundsSelected()
        {
            OnOverviewSoundsSelected?.Invoke();
        }

        public void OnInputSelected()
        {
            OnOverviewInputSelected?.Invoke();
        }

        public void OnMengenEingabeLayoutSelected()
        {
            OnInputMengenEingabeLayoutSelected?.Invoke();
        }

        public void OnDashboardSelected()
        {
            OnOverviewDashboardSelected?.Invoke();
        }

        public void OnBluetoothSelected()
        {
            OnOverviewBluetoothSelected?.Invoke();  
        }

        public void OnFeedbackSelected()
        {
            OnOverviewFeedbackSelected?.Invoke();
        }

        /**
         * Testet die Url.
         */
        public void TestUrl()
        {
            // Tests whatever URL the server in process currently holds. That server is a copy or a
            // new instance, so the URL need not have been saved yet.
            TestIpServiceRequest.Url = MobileServerInProcess.Url;
            TestIpServiceRequest.Refresh();
        }


        /**
         * Speichern von Änderungen am Mobile Server in der Einstellungsliste.
         */
        public void SaveMobileServerInProcess()
        {

            // The order matters: the server is persisted first, because the controller handles
            // OnMobileServerSaved by going back one page.
            SettingsData.SaveMobileServer(MobileServerInProcess);
            OnMobileServerSaved?.Invoke();

        }

        /**
         * Mobile server in der Einstellungsliste auswählen.
         */
        public void SelectMobileServerInList(CYLATRO.WMS.MobileApp.Model.MobileServer mobileServer)
        {
            // Must be assigned before the event fires, because the handler opens the edit page,
            // which reads this property. The page edits a copy, which replaces the list's entry
            // (same Identifier) only when saved.
            MobileServerInProcess = mobileServer.Copy();
            OnMobileServerInListSelected?.Invoke(mobileServer);

        }

        /**
         * Neuen Mobile Server für die Einstellungsliste anlegen.
         */
        public void AddMobileServerToList()
        {
            // A new, empty instance, so the entry page starts blank. It is written to SettingsData
            // only through SaveMobileServerInProcess.
            MobileServerInProcess = new CYLATRO.WMS.MobileApp.Model.MobileServer();
            OnAddMobileServer?.Invoke();
        }

        /**
         * Mobile Server aus der Einstellungsliste löschen.
         */
        public void DeleteMobileServer(CYLATRO.WMS.MobileApp.Model.MobileServer mobileServer)
        {
            // Removal raises no event, so the controller does not navigate and
            // MobileServerInProcess is left as it was.
            SettingsData.RemoveMobileServer(mobileServer);
        }

    }
}
