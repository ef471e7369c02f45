/*
 * Plays a sound through the platform player only when the settings allow that kind of sound. Each
 * of the four guarded kinds (Control, Ready, Error, Success) has its own enabled flag; a disabled
 * kind returns an already completed task without logging. Any other sound value is always passed
 * on to the player.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class SoundPlayService : ISoundPlayService
    {
        private readonly ILogger logger;
        private readonly ISoundPlayer soundPlayer;
        private readonly ISettingsData settingsData;
        private readonly IMainThreadDispatcher mainThreadDispatcher;

        public SoundPlayService(ISoundPlayer soundPlayer, ISettingsData settingsData, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.soundPlayer = soundPlayer ?? throw new ArgumentNullException(nameof(soundPlayer));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
        }

        public Task PlaySound(SoundPlaySound sound)
        {
            // The checks run in sequence and at most one can match, since each compares against a
            // different sound.
            if (!settingsData.ControlSoundEnabled && sound == SoundPlaySound.Control)
            {
                return Task.CompletedTask;
            }

            if (!settingsData.ReadySoundEnabled && sound == SoundPlaySound.Ready)
            {
                return Task.CompletedTask;
            }

            if (!settingsData.ErrorSoundEnabled && sound == SoundPlaySound.Error)
            {
                return Task.CompletedTask;
            }

            if (!settingsData.ConfirmationSoundEnabled && sound == SoundPlaySound.Success)
            {
                return Task.CompletedTask;
            }

            logger.Log("PlaySound {0}", sound);
            // Returns the player's own task, so callers such as the text broadcast can await it
            // before continuing.
            return soundPlayer.PlaySound(sound);
        }
    }
}
