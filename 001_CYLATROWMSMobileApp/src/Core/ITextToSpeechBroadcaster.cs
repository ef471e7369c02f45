/*
 * Takes only a text string to broadcast as speech, with no TextBroadcastType.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ITextToSpeechBroadcaster
    {
        void BroadcastTextToSpeech(string text);
    }
}
