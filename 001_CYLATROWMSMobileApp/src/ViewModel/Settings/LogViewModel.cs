/*
 * Shows the application's log file. On each appearance it reads the log file path at once, then
 * after a one-second delay loads the file content asynchronously while a loading flag is set.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class LogViewModel : PageViewModel
    {
        #region private fields

        private string logContent;
        private string logFileName;
        private bool isLogContentLoading;

        #endregion

        #region constructors

        public LogViewModel(IPageViewModelParams parameters, ILogManager logManager) : base(parameters)
        {
            this.LogManager = logManager ?? throw new ArgumentNullException(nameof(logManager));
            this.Title = this.LocalizationProvider.Localize("Log_Title");
        }

        #endregion

        #region properties

        public ILogManager LogManager { get; set; }

        public string LogFileName
        {
            get { return this.logFileName; }
            set { this.Set(ref this.logFileName, value); }
        }
        
        public string LogContent
        {
            get { return this.logContent; }
            set { this.Set(ref this.logContent, value); }
        }

        public bool IsLogContentLoading
        {
            get { return this.isLogContentLoading; }
            set { this.Set(ref this.isLogContentLoading, value); }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Each appearance starts a new delayed load. The continuation runs on the synchronization
        /// context that is current when OnAppearing runs, so LoadLogFile and its property changes
        /// run on that context rather than on a thread-pool thread.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            this.LogFileName = this.LogManager.GetLogFilePath();

            // load the log file with a delay
            Task.Delay(1000).ContinueWith(t =>
            {
                this.LoadLogFile();
                return;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        #region private methods
        /// <summary>
        /// Clears the old content and raises IsLogContentLoading before awaiting, so the page shows
        /// an empty, loading state; once the await resumes, the content is set before the flag is
        /// cleared.
        /// </summary>
        private async void LoadLogFile()
        {
            this.LogContent = null;
            this.IsLogContentLoading = true;

            this.LogContent = await this.LogManager.GetLogFileContent();

            this.IsLogContentLoading = false;
        }

        #endregion
    }
}
