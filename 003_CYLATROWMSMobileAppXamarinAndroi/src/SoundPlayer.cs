/*
 * Maps each sound to an Android tone and a length, then plays it on the notification stream at
 * full volume. The generator is released only after the tone's duration has passed.
 */
using System.Threading.Tasks;
using Android.Media;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Plays each sound as a platform tone; the task completes when the tone has ended.
    /// </summary>
    public class SoundPlayer : ISoundPlayer
    {
        /// <summary>
        /// 100 is ToneGenerator's maximum volume.
        /// </summary>
        private const int Volume = 100;

        public async Task PlaySound(SoundPlaySound sound)
        {
            Tone tone;
            int durationMs;

            switch (sound)
            {
                case SoundPlaySound.Success:
                    tone = Tone.PropAck;
                    durationMs = 300;
                    break;
                case SoundPlaySound.Error:
                    tone = Tone.PropNack;
                    durationMs = 500;
                    break;
                case SoundPlaySound.Ready:
                    tone = Tone.PropBeep2;
                    durationMs = 300;
                    break;
                default:
                    tone = Tone.PropBeep;
                    durationMs = 100;
                    break;
            }

            var toneGenerator = new ToneGenerator(Stream.Notification, Volume);
            toneGenerator.StartTone(tone, durationMs);
            // A new generator is made for each call and released only after the same delay, so the
            // tone is not cut off. For example, Error plays PropNack for 500 ms.
            await Task.Delay(durationMs);
            toneGenerator.Release();
        }
    }
}
