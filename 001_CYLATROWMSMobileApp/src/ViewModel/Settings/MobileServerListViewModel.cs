/*
 * Backs the list of mobile servers and the connection timeout setting. While the page is visible
 * it listens to the MobileServers collection in the domain model's SettingsData and rebuilds a
 * name-sorted list of MobileServerViewModel items on every change; OnDisappearing removes that
 * listener. Adding, deleting and selecting servers go straight to IMobileServerListDomain, and the
 * shown list changes only through the collection-change path.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MobileServerListViewModel : PageViewModel
    {
        #region private fields

        /// <summary>
        /// Replaced as a whole by UpdateMobileServers rather than edited in place.
        /// </summary>
        private ObservableCollection<MobileServerViewModel> mobileServers;

        #endregion

        #region constructors

        public MobileServerListViewModel(IPageViewModelParams parameters, IMobileServerListDomain domainModel) : base(parameters)
        {
            this.Domain = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            this.Title = this.LocalizationProvider.Localize("MobileServerList_Title");
            this.AddButtonText = this.LocalizationProvider.Localize("MobileServerList_Add_Button_Text");
            this.DeleteButtonText = this.LocalizationProvider.Localize("MobileServerList_Delete_Button_Text");
            this.ConnectionTimeoutTitle = this.LocalizationProvider.Localize("MobileServerList_ConnectionTimeout_Title");
            this.ConnectionTimeoutDescription = this.LocalizationProvider.Localize("MobileServerList_ConnectionTimeout_Description");

            #region commands

            this.AddCommand = this.CreateCommand(this.Domain.AddMobileServerToList, nameof(this.AddCommand));
            // The command parameter is cast to MobileServer, so the view must pass the model
            // object, not its MobileServerViewModel; any other type throws InvalidCastException.
            this.DeleteCommand = this.CreateCommand(o => this.Domain.DeleteMobileServer((MobileServer)o), nameof(this.DeleteCommand));

            #endregion
        }

        #endregion

        #region properties

        public IMobileServerListDomain Domain { get; }

        public ObservableCollection<MobileServerViewModel> MobileServers
        {
            get { return this.mobileServers; }
            set { this.Set(ref this.mobileServers, value); }
        }

        /// <summary>
        /// Always reads as null, so no server stays selected. A non-null assignment forwards the
        /// server to the domain. The notification afterwards, raised even for null, makes a binding
        /// read null back.
        /// </summary>
        public MobileServerViewModel SelectedMobileServerInList
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    this.Domain.SelectMobileServerInList(value.MobileServer);
                }

                this.OnPropertyChanged(nameof(this.SelectedMobileServerInList));
            }
        }

        /// <summary>
        /// Whole-second conversion with integer division: 1500 ms reads as 1, and setting 5 stores
        /// 5000. The minimum below is only offered to the page, not enforced.
        /// </summary>
        public int ConnectionTimeoutInSeconds
        {
            get { return this.SettingsData.ConnectionTimeout / 1000; }
            set { this.SettingsData.ConnectionTimeout = value * 1000; }
        }

        public int MinConnectionTimeoutInSeconds
        {
            get { return 1; }
        }

        public string AddButtonText { get; }

        public string DeleteButtonText { get; }

        public string ConnectionTimeoutTitle { get; set; }

        public string ConnectionTimeoutDescription { get; set; }

        #endregion

        #region commands

        public RelayCommand AddCommand { get; }

        public RelayCommand DeleteCommand { get; }

        #endregion

        #region overrides

        /// <summary>
        /// Subscribes before the first rebuild, so a change between the two is not missed. When
        /// SettingsData or its list is missing, the subscription is skipped and the rebuild sets
        /// MobileServers to null.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            if (this.Domain.SettingsData?.MobileServers != null)
            {
                this.Domain.SettingsData.MobileServers.CollectionChanged += this.Domain_SettingsData_MobileServers_CollectionChanged;
            }

            this.UpdateMobileServers();
        }

        /// <summary>
        /// Mirrors the subscription in OnAppearing, so the handler is attached at most once per
        /// visible period and is not left on the collection after the page goes away.
        /// </summary>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            if (this.Domain.SettingsData?.MobileServers != null)
            {
                this.Domain.SettingsData.MobileServers.CollectionChanged -= this.Domain_SettingsData_MobileServers_CollectionChanged;
            }
        }

        #endregion

        #region private methods

        private void Domain_SettingsData_MobileServers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateMobileServers();
        }

        /// <summary>
        /// Builds fresh view models on every call, even for servers already shown, ordered by Name.
        /// A missing SettingsData or list yields null rather than an empty collection.
        /// </summary>
        private void UpdateMobileServers()
        {
            if (this.Domain.SettingsData?.MobileServers == null)
            {
                this.MobileServers = null;
                return;
            }

            // create new viewmodels
            var mobileServers = new ObservableCollection<MobileServerViewModel>();
            foreach (var mobileServer in this.Domain.SettingsData.MobileServers.OrderBy(x => x.Name))
            {
                var mobileServerViewModel = this.CreateViewModel<MobileServerViewModel>();
                mobileServerViewModel.MobileServer = mobileServer;

                mobileServers.Add(mobileServerViewModel);
            }
            this.MobileServers = mobileServers;
        }

        #endregion
    }
}
