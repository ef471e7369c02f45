using System;
using System.Windows.Input;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Constructors

        /// <summary>
        /// Initializes a new RelayCommand with a default can execute method.
        /// </summary>
        /// <param name="execute">
        /// The execution logic.
        /// </param>
        /// <param name="mainThreadDispatcher">
        /// Service that will ensure that the command execution will be executed on main thread.
        /// </param>
        /// <param name="tracker">
        /// The analytics tracker to use.
        /// </param>
        /// <param name="trackingEvent">
        /// The event the command is associated to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if execute is null.
        /// </exception>
        public RelayCommand(Action<object> execute, IMainThreadDispatcher mainThreadDispatcher = null, IAnalyticsService tracker = null, string trackingEvent = null)
            : this(execute, DefaultCanExecute, mainThreadDispatcher, tracker, trackingEvent)
        {
        }

        /// <summary>
        /// Initializes a new RelayCommand with a custom can execute method.
        /// </summary>
        /// <param name="execute">
        /// The execution logic.
        /// </param>
        /// <param name="canExecute">
        /// The execution status logic.
        /// </param>
        /// <param name="mainThreadDispatcher">
        /// Service that will ensure that the command execution will be executed on main thread.
        /// </param>
        /// <param name="tracker">
        /// The analytics tracker to use.
        /// </param>
        /// <param name="trackingEvent">
        /// The event the command is associated to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if execute or canExecute is null.
        /// </exception>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute, IMainThreadDispatcher mainThreadDispatcher = null, IAnalyticsService tracker = null, string trackingEvent = null)
        {
            // A null execute delegate is rejected because Execute calls it without a check.
            // Destroy later swaps in a do-nothing delegate instead of null.
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
            // The dispatcher, tracker and tracking event may all be null. Without a dispatcher,
            // Execute runs on the caller's thread, and without a tracker or an event name, nothing
            // is tracked.
            this.mainThreadDispatcher = mainThreadDispatcher;
            this.tracker = tracker;
            this.trackingEvent = trackingEvent;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Reports that the CanExecute has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add =>
                CanExecuteChangedInternal += value;

            remove =>
                CanExecuteChangedInternal -= value;
        }

        /// <summary>
        /// Fires when the CanExecute has changed.
        /// </summary>
        private event EventHandler CanExecuteChangedInternal;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this command is enabled.
        /// You can also modify the behavior of the CanExecute method.
        /// </summary>
        public bool? Enabled
        {
            get => enabled;
            
            set
            {
                // A change only counts when the new value differs from the stored one. The first
                // assignment, including one to null, always counts, because there is no stored
                // value yet.
                bool same = enabled.HasValue && value == enabled.Value;
                enabled = value;

                if (!same)
                {
                    // Setting Enabled permanently replaces any custom canExecute predicate. A null
                    // value then means the command can always execute.
                    canExecute = _ => enabled ?? true;
                    OnCanExecuteChanged();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forces checking if execute is allowed
        /// </summary>
        public void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChangedInternal;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Determines whether this <see cref="RelayCommand" /> can execute in its current state.
        /// </summary>
        /// <param name="parameter">
        /// Data used by the command. If the command does not require data to be passed, this object can be set to null.
        /// </param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // The null check is defensive only: the constructor, the Enabled setter and Destroy
            // never leave canExecute null.
            return canExecute != null && canExecute(parameter);
        }

        /// <summary>
        /// Executes the <see cref="RelayCommand" /> on the current command target.
        /// </summary>
        /// <param name="parameter">
        /// Data used by the command. If the command does not require data to be passed, this object can be set to null.
        /// </param>
        public void Execute(object parameter)
        {
            // Tracking runs before the dispatch, so the usage event is reported even when
            // execution is queued on the main thread.
            TrackExecution(parameter);

            if (mainThreadDispatcher != null)
            {
                mainThreadDispatcher.Invoke(() => execute(parameter));
            }
            else
            {
                execute(parameter);
            }
        }

        /// <summary>
        /// Executes the <see cref="RelayCommand" /> on the current command target but only if <see cref="CanExecute"/> returns true
        /// </summary>
        /// <param name="parameter">
        /// Data used by the command. If the command does not require data to be passed, this object can be set to null.
        /// </param>
        public void ExecuteIfCan(object parameter = null)
        {
            if (CanExecute(parameter))
            {
                // This path calls execute directly. It skips both tracking and the main thread
                // dispatch that Execute applies.
                execute(parameter);
            }
        }

        /// <summary>
        /// Destroys the logic to prevent memory leaks
        /// </summary>
        public void Destroy()
        {
            // The delegates are replaced with harmless ones rather than set to null, so a binding
            // that still calls the command after Destroy does nothing instead of throwing. The
            // dispatcher field is readonly and stays set.
            canExecute = _ => false;
            execute = _ => { };
            tracker = null;
            trackingEvent = null;
        }

        #endregion

        #region Private Methods

        private static bool DefaultCanExecute(object parameter)
        {
            return true;
        }

        private void TrackExecution(object parameter)
        {
            if (tracker is null || trackingEvent is null)
            {
                return;
            }
            
            if (parameter != null)
            {
                // A non-null parameter is reported as text using its ToString value under the key
                // "Parameter".
                tracker.TrackEvent(trackingEvent, "Parameter", parameter.ToString());
            }
            else
            {
                tracker.TrackEvent(trackingEvent);
            }
        }

        #endregion

        #region Fields

        private readonly IMainThreadDispatcher mainThreadDispatcher;

        private Action<object> execute;
        private Predicate<object> canExecute;
        private IAnalyticsService tracker;
        private string trackingEvent;
        private bool? enabled;

        #endregion
    }
}
