/*
 * Broadcasts a text message to the platform text display and, depending on settings, also plays a
 * sound and reads the message aloud. Success and Error types map to their sounds; other types get
 * none. When the speaker setting is on and there is something to speak, the sound's task is
 * awaited first and speech starts only after it completes; with the speaker off, only the sound
 * plays. All platform calls go through the main thread dispatcher.
 */
using System;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class TextBroadcastService : ITextBroadcastService
    {
        private readonly ILogger logger;
        private readonly ITextBroadcaster textBroadcaster;
        private readonly ITextToSpeechBroadcaster textToSpeechBroadcaster;
        private readonly ISettingsData settingsData;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly ISoundPlayService soundPlayService;

        public TextBroadcastService(ITextBroadcaster textBroadcaster, ITextToSpeechBroadcaster textToSpeechBroadcaster, ISettingsData settingsData, IMainThreadDispatcher mainThreadDispatcher, ILogger logger, ISoundPlayService soundPlayService)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.textBroadcaster = textBroadcaster ?? throw new ArgumentNullException(nameof(textBroadcaster));
            this.textToSpeechBroadcaster = textToSpeechBroadcaster ?? throw new ArgumentNullException(nameof(textToSpeechBroadcaster));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            this.soundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));
        }

        public void Broadcast(TextBroadcastType type, string text, string differentSpeakText = null)
        {
            // Logging differs only in whether a separate spoken text is included.
            if (string.IsNullOrEmpty(differentSpeakText))
            {
                logger.Log("TextBroadcast: [{0}] {1}", type, text);
            }
            else
            {
                logger.Log("TextBroadcast: [{0}] {1}. Speak: {2}", type, text, differentSpeakText);
            }

            // A null text skips the visual broadcast but may still trigger sound or speech.
            if (text != null)
            {
                mainThreadDispatcher.Invoke(() => { textBroadcaster.BroadcastText(type, text); });
            }

            var sound = SoundForTextBroadCastType(type);
            // An empty differentSpeakText counts as absent: Broadcast(Error, "No stock", "")
            // speaks "No stock".
            var speakText = string.IsNullOrEmpty(differentSpeakText) ? text : differentSpeakText;

            if (settingsData.SpeakerEnabled && speakText != null)
            {
                if (sound != null)
                {
                    mainThreadDispatcher.Invoke(
                        async () =>
                        {
                            await soundPlayService.PlaySound(sound.Value);
                            textToSpeechBroadcaster.BroadcastTextToSpeech(speakText);
                        });
                }
                else
                {
                    mainThreadDispatcher.Invoke(() => { textToSpeechBroadcaster.BroadcastTextToSpeech(speakText); });
                }
            }
            else
            {
                if (sound != null)
                {
                    // Here the returned task is discarded, so nothing waits for the sound.
                    mainThreadDispatcher.Invoke(() => { soundPlayService.PlaySound(sound.Value); });
                }
            }
        }

        /// <summary>
        /// Returns null, meaning no sound, for every type other than Success and Error.
        /// </summary>
        private SoundPlaySound? SoundForTextBroadCastType(TextBroadcastType type)
        {
            switch (type)
            {
                case TextBroadcastType.Success:
                    return SoundPlaySound.Success;
                case TextBroadcastType.Error:
                    return SoundPlaySound.Error;
                default:
                    return null;
            }
        }
    }
}
