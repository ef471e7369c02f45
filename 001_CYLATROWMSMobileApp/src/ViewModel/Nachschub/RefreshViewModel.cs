/*
 * Base for preview view models whose title shows a count fetched by a service request. Derived
 * classes report the current value through GetMenge, where -1 or less means not yet known, and
 * store each result through SetMengeFromServiceReqest. RefreshAnzahl starts the request only when
 * the value is unknown or CheckMenge is false. While the request runs, a 500 ms timer redraws the
 * title with one to three moving dots. Success stores the result and failure stores default, and
 * both then rebuild the title. The request's handlers are attached in the constructor and detached
 * in Dispose.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Timers;
using CYLATRO.WMS.MobileApp.Service;
using IServiceProvider = CYLATRO.WMS.MobileApp.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public abstract class RefreshViewModel<TModel, TServiceReqest> : PreviewModel<TModel>
        where TModel : class
        where TServiceReqest : IServiceObjectRequest<TModel>
    {
        /// <summary>
        /// Created when refreshing starts and stopped when it ends; null until the first refresh.
        /// </summary>
        private Timer? refreshingTimer;
        /// <summary>
        /// A value above -1 counts as known and is shown in the title.
        /// </summary>
        protected abstract double GetMenge();
        /// <summary>
        /// Setting this to false makes RefreshAnzahl request again even when a count is already
        /// known.
        /// </summary>
        protected bool CheckMenge { get; set; } = true;

        /// <summary>
        /// Also called with default, which is null for the class-constrained TModel, after the
        /// request fails.
        /// </summary>
        protected abstract void SetMengeFromServiceReqest(TModel result);
        
        protected RefreshViewModel(IBaseViewModelParams parameters, IServiceProvider serviceProvider, TModel model)
            : base(parameters, model)
        {
            ConstructorFunktions(serviceProvider);
        }

        protected IServiceProvider ServiceProvider { get; set; }
        protected TServiceReqest AnzahlServiceRequest { get; set; }


        /// <summary>
        /// With CheckMenge true and GetMenge returning 0 or more, no request is made; for example,
        /// 3 returns at once and -1 refreshes.
        /// </summary>
        public void RefreshAnzahl()
        {
            if (CheckMenge && GetMenge() > -1)
            {
                return;
            }

            AnzahlServiceRequest.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AnzahlServiceRequest.OnIsRefreshingChanged -= AnzahlServiceRequest_OnIsRefreshingChanged;
                AnzahlServiceRequest.OnSucceeded -= AnzahlServiceRequest_OnSucceeded;
                AnzahlServiceRequest.OnThrewException -=
                    AnzahlServiceRequestOnOnThrewException;
                StopRefreshingTimer();
                // The timer is stopped before disposal so no further Elapsed callbacks rebuild the
                // title.
                refreshingTimer?.Dispose();
            }

            base.Dispose(disposing);
        }

        protected virtual void AnzahlServiceRequest_OnSucceeded()
        {
            var result = AnzahlServiceRequest.Result;
            SetMengeFromServiceReqest(result);
            UpdateTitle();
        }

        protected override void UpdateTitle()
        {
            // The known count wins over the refreshing indicator, e.g. "Title (4)".
            if (GetMenge() > -1)
            {
                Title = $"{GetTitle()} ({GetMenge()})";
            }
            else if (AnzahlServiceRequest?.IsRefreshing == true)
            {
                // Cycles with the wall-clock second: second 14 gives 14 % 3 + 1 = 3 dots and
                // second 15 gives 1.
                var anzahlPunkte = (DateTime.Now.Second % 3) + 1;
                var laufendePunkte = new string('.', anzahlPunkte);
                Title = $"{GetTitle()} {laufendePunkte}";
            }
            else
            {
                base.UpdateTitle();
            }
        }

        private void AnzahlServiceRequestOnOnThrewException(Exception obj)
        {
            SetMengeFromServiceReqest(default);
            UpdateTitle();
        }

        private void ConstructorFunktions(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            // The request is resolved with GetInstanceWithoutCaching, and its events are wired
            // straight afterwards.
            AnzahlServiceRequest = ServiceProvider.GetInstanceWithoutCaching<TServiceReqest>();

            AnzahlServiceRequest.OnIsRefreshingChanged += AnzahlServiceRequest_OnIsRefreshingChanged;
            AnzahlServiceRequest.OnSucceeded += AnzahlServiceRequest_OnSucceeded;
            AnzahlServiceRequest.OnThrewException += AnzahlServiceRequestOnOnThrewException;
        }

        private void AnzahlServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            UpdateTitle();
            if (isRefreshing)
            {
                StartRefreshingTimer();
            }
            else
            {
                StopRefreshingTimer();
            }
        }

        private void StartRefreshingTimer()
        {
            refreshingTimer?.Stop();
            // Elapsed fires on a thread-pool thread, and each tick only rebuilds the title.
            refreshingTimer = new Timer(500);
            refreshingTimer.Elapsed += RefreshingTimer_Elapsed;
            refreshingTimer.Start();
        }

        private void RefreshingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateTitle();
        }

        private void StopRefreshingTimer()
        {
            refreshingTimer?.Stop();
        }
    }
}
