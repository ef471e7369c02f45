/*
 * One object answers many service interfaces (storage, logging, analytics, feedback, text and
 * speech broadcast, sound, progress, localization, Bluetooth, keyboard and app info) with
 * do-nothing bodies. Loaders hand back the caller's default and getters return null or false.
 * Save, log, track, broadcast and show calls discard their arguments, so nothing is kept between
 * calls. Every property is get-only and never assigned, so each one reads as null or its type's
 * default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class DesignTimeHelper : BaseApplicationInfo, IStorage, ILogger, IAnalyticsTracker, IFeedbackInputManager, ITextBroadcaster, ITextToSpeechBroadcaster, ISoundPlayer, IProgressPresenter, ILocalize, IBluetoothService, INotifyPropertyChanged, IKeyboardVisibilityChanger
    {
        /// <summary>
        /// The caller's default is returned unchanged. For example, LoadInt("count", 5) gives 5 and
        /// LoadBool("flag") gives false.
        /// </summary>
        public bool LoadBool(string key, bool defaultValue = false) => defaultValue;

        public int LoadInt(string key, int defaultValue = 0) => defaultValue;

        public string LoadString(string key, string defaultValue = null) => defaultValue;

        /// <summary>
        /// TInstanceType is constrained to a class, so default(TInstanceType) here is always null.
        /// </summary>
        public TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class => default(TInstanceType);

        /// <summary>
        /// The value is dropped. A later LoadBool with the same key still returns the default
        /// passed to it, not the saved value.
        /// </summary>
        public void SaveBool(string key, bool value)
        {
        }

        public void SaveInt(string key, int value)
        {
        }

        public void SaveString(string key, string value)
        {
        }

        /// <summary>
        /// Object saves are also discarded, so LoadObject keeps returning null after any
        /// SaveObject.
        /// </summary>
        public void SaveObject(string key, object value)
        {
        }

        public void Log(string message, params object[] args)
        {
        }

        public void Log(Exception exception, string message, params object[] args)
        {
        }

        /// <summary>
        /// Callers receive null here, not an empty list. GetLogsAsString below likewise returns
        /// null, not an empty string.
        /// </summary>
        public IList<string> GetLogs() => null;

        public string GetLogsAsString() => null;

        public void TrackPage(string pageId)
        {
        }

        public void TrackEvent(string name)
        {
        }

        public void TrackEvent(string name, IDictionary<string, string> parameters)
        {
        }


        public void BroadcastText(TextBroadcastType type, string text)
        {
        }

        public void BroadcastTextToSpeech(string text) { }

        public Task PlaySound(SoundPlaySound sound) => null;

        /// <summary>
        /// None of the arguments is used, and cancelAction is never invoked, so no cancel callback
        /// runs.
        /// </summary>
        public void Show(string text = null, string cancel = null, Action cancelAction = null)
        {
        }

        public void Dismiss()
        {
        }

        /// <inheritdoc />
        public CultureInfo GetCurrentCultureInfo() => null;

        /// <inheritdoc />
        public void SetLocale(CultureInfo ci)
        {
        }

        public event Action<string> OnInputReceived;
        public event Action<BluetoothBoundedDevice, BluetoothBoundedDevice.DeviceConnectionState> OnDeviceConnectionStateChanged;

        /// <inheritdoc />
        public BluetoothService.ServiceBluetoothState BluetoothState { get; }

        /// <inheritdoc />
        public BluetoothService.ServiceBoundedDeviceListState BoundedDeviceListState { get; }

        /// <inheritdoc />
        public ObservableCollection<BluetoothBoundedDevice> BoundedDeviceList { get; }

        /// <inheritdoc />
        public void Start() { }

        /// <inheritdoc />
        public void Sleep() { }

        /// <inheritdoc />
        public void Resume() { }

        /// <inheritdoc />
        public void OpenSettings() { }

        /// <inheritdoc />
        public void ConnectToDevice(BluetoothBoundedDevice device) { }

        /// <inheritdoc />
        public void DisconnectFromDevice(BluetoothBoundedDevice device) { }

        /// <inheritdoc />
        public bool IsThereAConnectedDevice() => false;

        /// <inheritdoc />
        public string GetExplanationText() => null;

        /// <inheritdoc />
        public string GetBoundedDeviceListEmptyText() => null;


        /// <inheritdoc />
        public override string GetDisplayVersion() => null;

        /// <inheritdoc />
        public override string GetTechnicalVersion() => null;

        /// <inheritdoc />
        public override string GetPlatform() => null;

        /// <inheritdoc />
        public override string GetOsVersion() => null;

        /// <inheritdoc />
        public override string GetDeviceInfo() => null;

        /// <inheritdoc />
        public void HideKeyboard() { }

        /// <inheritdoc />
        public void ShowKeyboard() { }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IFeedbackInputManager reference. It returns an already completed task, so awaiting it
        /// finishes at once.
        /// </summary>
        Task IFeedbackInputManager.ShowFeedbackActivity() => Task.CompletedTask;
    }
}
