/*
 * Receives a typed text broadcast, without the separate speak text the service accepts.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ITextBroadcaster
    {
        void BroadcastText(TextBroadcastType type, string text);
    }
}
