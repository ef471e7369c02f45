/*
 * Base class for view models: it takes shared services from a parameters object, tracks whether
 * its view has appeared and is visible, and raises property-change notifications through one Set
 * helper. Focus requests go to the registered controls. SetFocus and GetCurrentFocusIdentifier
 * check each control in turn, and they do nothing while HasAppearance or IsVisible is false, so
 * focus calls take effect only after OnAppearing. Commands and child view models are built by
 * helper methods that pass in the dispatcher and analytics tracker. Bluetooth input is passed to
 * the main thread, where subclasses handle it.
 */
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
  public class BaseViewModel : INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// Controls registered by the view. As a HashSet, registering the same control twice keeps one
    /// entry, but the iteration order is not defined. If several controls accept the same
    /// identifier, which one takes focus is unspecified.
    /// </summary>
    private readonly HashSet<IViewModelControl> controls;

    private bool hasAppearance;
    private bool isGettingRemovedFromViewStack;

    private string desiredFocusIdentifier;

    /// <summary>
    /// Starts true, so a new view model counts as visible until told otherwise. Focus still waits
    /// for HasAppearance, which starts false.
    /// </summary>
    private bool isVisible = true;

    public BaseViewModel(IBaseViewModelParams parameters)
    {
      if (parameters == null)
      {
        throw new ArgumentNullException(nameof(parameters));
      }

      LocalizationProvider = parameters.LocalizationProvider;
      DateTimeFormatter = parameters.DateTimeFormatter;
      AnalyticsTracker = parameters.AnalyticsTracker;
      MainThreadDispatcher = parameters.MainThreadDispatcher;
      TextBroadcastService = parameters.TextBroadcastService;
      ExceptionHandler = parameters.ExceptionHandler;
      ViewModelFactory = parameters.ViewModelFactory;
      ProgressService = parameters.ProgressService;
      SoundPlayService = parameters.SoundPlayService;
      SettingsData = parameters.SettingsData;
      controls = new HashSet<IViewModelControl>();
    }

    /// <summary>
    /// The finalizer passes false, so IsDisposed stays false when only the garbage collector cleans
    /// up.
    /// </summary>
    ~BaseViewModel()
    {
      Dispose(false);
    }

    public event Action<BaseViewModel> OnAppearingEvent;
    public event Action<BaseViewModel> OnDisappearingEvent;
    public event PropertyChangedEventHandler PropertyChanged;

    public ILocalizationProvider LocalizationProvider { get; }

    public IDateTimeFormatter DateTimeFormatter { get; }

    public IAnalyticsService AnalyticsTracker { get; }

    public IMainThreadDispatcher MainThreadDispatcher { get; }

    public ITextBroadcastService TextBroadcastService { get; }

    public IProgressService ProgressService { get; }

    public IExceptionHandler ExceptionHandler { get; }

    public IViewModelFactory ViewModelFactory { get; }

    public ISoundPlayService SoundPlayService { get; }

    public object Model { get; protected set; }

    public ISettingsData SettingsData { get; }

    public bool IsDisposed { get; private set; }

    public bool HasAppearance
    {
      get => hasAppearance;
      set => Set(ref hasAppearance, value);
    }

    public bool IsVisible
    {
      get => isVisible;
      set => Set(ref isVisible, value);
    }

    public bool IsGettingRemovedFromViewStack
    {
      get => isGettingRemovedFromViewStack;
      set => Set(ref isGettingRemovedFromViewStack, value);
    }

    [CanBeNull]
    public string DesiredFocusIdentifier { get => desiredFocusIdentifier; protected set => Set(ref desiredFocusIdentifier, value); }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public bool HasAppearanceAndIsVisible()
    {
      return HasAppearance && IsVisible;
    }

    /// <summary>
    /// Returns false without asking any control when the view is not shown and visible, or when no
    /// identifier is stored. Otherwise it returns the SetFocus result, which is true only if some
    /// control accepted the identifier.
    /// </summary>
    public virtual bool SetFocusToDesiredIdentifier()
    {
      if (!HasAppearanceAndIsVisible())
      {
        return false;
      }

      if (DesiredFocusIdentifier == null)
      {
        return false;
      }

      return SetFocus(DesiredFocusIdentifier);
    }

    /// <summary>
    /// The identifier is stored even when the view is hidden. A later AutoFocus or
    /// SetFocusToDesiredIdentifier after OnAppearing can then apply it.
    /// </summary>
    public void SetFocusAndDesiredIdentifier(string identifier)
    {
      DesiredFocusIdentifier = identifier;
      SetFocusToDesiredIdentifier();
    }

    /// <summary>
    /// Leaves focus alone when a control already holds it, so the desired identifier only fills an
    /// empty focus.
    /// </summary>
    public void AutoFocus()
    {
      if (!HasAppearanceAndIsVisible())
      {
        return;
      }

      if (GetCurrentFocusIdentifier() != null)
      {
        return;
      }

      SetFocusToDesiredIdentifier();
    }

    /// <summary>
    /// Passes the input through MainThreadDispatcher, so subclasses handle it in
    /// HandleBluetoothInputInMainThread rather than by overriding this method.
    /// </summary>
    public void HandleBluetoothInput(string input)
    {
      DispatchToMainThread(() => HandleBluetoothInputInMainThread(input));
    }

    public virtual void OnAppearing()
    {
      HasAppearance = true;
      OnAppearingEvent?.Invoke(this);
    }

    public virtual void OnDisappearing()
    {
      HasAppearance = false;
      OnDisappearingEvent?.Invoke(this);
    }

    public virtual void Reset()
    {
    }

    public virtual bool SetFocus(string identifier)
    {
      if (!HasAppearanceAndIsVisible())
      {
        return false;
      }

      // The first control whose SetFocus returns true ends the search. Later controls are not
      // asked.
      foreach (IViewModelControl control in controls)
      {
        if (control.SetFocus(identifier))
        {
          return true;
        }
      }

      return false;
    }

    public virtual string GetCurrentFocusIdentifier()
    {
      if (!HasAppearanceAndIsVisible())
      {
        return null;
      }

      // Returns the identifier of the first control reporting focus. It is null when no control
      // has focus or the view is hidden.
      foreach (IViewModelControl control in controls)
      {
        if (control.HasFocus())
        {
          return control.GetFocusIdentifier();
        }
      }

      return null;
    }

    public void RegisterControl(IViewModelControl control)
    {
      controls.Add(control);
    }

    public void UnregisterControl(IViewModelControl control)
    {
      controls.Remove(control);
    }

    public virtual bool CanDisposeViewModel()
    {
      return true;
    }

    /// <summary>
    /// Here this only marks the object disposed. Subclasses that hold resources override it and
    /// release them when disposing is true.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        IsDisposed = true;
      }
    }

    protected virtual void HandleBluetoothInputInMainThread(string input)
    {
    }

    protected void DispatchToMainThread(Action action)
    {
      MainThreadDispatcher.Invoke(action);
    }

    protected void HandleOptionalListException(Exception exception)
    {
      // Compares the exact type, so an exception of type NotFoundException is ignored. Its
      // subclasses and every other exception still go to ExceptionHandler.
      if (exception.GetType() == typeof(NotFoundException))
      {
        return;
      }

      ExceptionHandler.HandleException(exception);
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Uses the default equality comparer. Setting IsVisible to true when it is already true
    /// returns false and raises no PropertyChanged. The propertyName comes from the calling
    /// property through CallerMemberName.
    /// </summary>
    protected bool Set<T>(ref T field, T newValue = default, bool broadcast = false, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, newValue))
      {
        return false;
      }

      field = newValue;
      OnPropertyChanged(propertyName);
      return true;
    }

    /// <summary>
    /// The tracking event gets the runtime class name as a prefix through AddPrefixToTrackingEvent.
    /// A null event stays null.
    /// </summary>
    protected RelayCommand CreateCommand(Action<object> execute, string trackingEvent = null)
    {
      string adjustedTrackingEvent = AddPrefixToTrackingEvent(trackingEvent);
      return new RelayCommand(execute, MainThreadDispatcher, AnalyticsTracker, adjustedTrackingEvent);
    }

    protected RelayCommand CreateCommand(Action execute, Func<bool> canExecute, string trackingEvent = null)
    {
      string adjustedTrackingEvent = AddPrefixToTrackingEvent(trackingEvent);
      return new RelayCommand(o => execute(), o => canExecute(), MainThreadDispatcher, AnalyticsTracker, adjustedTrackingEvent);
    }

    protected RelayCommand CreateCommand(Action execute, string trackingEvent = null)
    {
      return new RelayCommand(o => execute(), MainThreadDispatcher, AnalyticsTracker, trackingEvent);
    }

    /// <summary>
    /// Throws ArgumentException when the factory returns null, so callers never receive a null view
    /// model.
    /// </summary>
    protected TViewModelType CreateViewModel<TViewModelType>(object model = null)
      where TViewModelType : BaseViewModel
    {
      TViewModelType viewModel = ViewModelFactory.CreateViewModel<TViewModelType>(model);

      if (viewModel == null)
      {
        throw new ArgumentException($"ViewModelFactory erzeugt kein {typeof(TViewModelType).Name}");
      }

      return viewModel;
    }

    private string AddPrefixToTrackingEvent(string trackingEvent)
    {
      if (trackingEvent == null)
      {
        return null;
      }

      // GetType gives the runtime subclass, not BaseViewModel. A subclass named PickingViewModel
      // tracking "Save" produces "PickingViewModel.Save".
      string prefix = GetType().Name;

      return $"{prefix}.{trackingEvent}";
    }
  }
}
