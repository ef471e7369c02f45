/*
 * Bundles the shared services a view model reads: localization, date formatting, analytics,
 * main-thread dispatch, text broadcast, progress, exception handling, view model creation, sound
 * and settings. Every member is get-only, so a constructor can take all of them as one parameter
 * and code holding this interface cannot replace them. IPageViewModelParams builds on it for
 * page-level services.
 */
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public interface IBaseViewModelParams
    {
        ILocalizationProvider LocalizationProvider { get; }

        IDateTimeFormatter DateTimeFormatter { get; }

        CYLATRO.WMS.MobileApp.Core.IAnalyticsService AnalyticsTracker { get; }

        IMainThreadDispatcher MainThreadDispatcher { get; }

        CYLATRO.WMS.MobileApp.Core.ITextBroadcastService TextBroadcastService { get; }

        CYLATRO.WMS.MobileApp.Core.IProgressService ProgressService { get; }

        CYLATRO.WMS.MobileApp.Core.IExceptionHandler ExceptionHandler { get; }

        CYLATRO.WMS.MobileApp.Core.IViewModelFactory ViewModelFactory { get; }

        CYLATRO.WMS.MobileApp.Core.ISoundPlayService SoundPlayService { get; }

        CYLATRO.WMS.MobileApp.Service.ISettingsData SettingsData { get; }
    }
}
