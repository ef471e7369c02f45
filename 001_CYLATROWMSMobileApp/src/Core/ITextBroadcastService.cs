/*
 * Broadcasts text tagged Info, Success or Error; differentSpeakText optionally supplies a second
 * text and is null by default.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public enum TextBroadcastType
    {
        Info = 0,
        Success = 1,
        Error = 2
    }

    public interface ITextBroadcastService
    {
        void Broadcast(TextBroadcastType type, string text, string differentSpeakText = null);
    }
}
