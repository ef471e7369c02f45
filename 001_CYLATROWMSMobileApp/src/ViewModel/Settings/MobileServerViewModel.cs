/*
 * Wraps one MobileServer for display, putting its name into Title and its URL into Details,
 * followed by the version in parentheses when one is set.
 */
using System;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MobileServerViewModel : BaseViewModel
    {
        #region private fields

        private MobileServer mobileServer;

        #endregion

        #region constructors

        public MobileServerViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
        }

        #endregion

        #region properties

        public string Title { get; set; }

        public string Details { get; set; }

        public MobileServer MobileServer
        {
            get { return this.mobileServer; }
            set
            {
                // Title and Details are refreshed only when Set reports a change and the new
                // server is not null; with Version 1.2, Details is the URL followed by "(1.2)".
                // Assigning null keeps the previous texts.
                if (this.Set(ref this.mobileServer, value))
                {
                    if (value != null)
                    {
                        this.Title = value.Name;
                        this.Details = string.IsNullOrEmpty(value.Version) ? value.Url : $"{value.Url} ({value.Version})";
                    }
                }
            }
        }

        #endregion
    }
}
