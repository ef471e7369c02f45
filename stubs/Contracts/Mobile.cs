// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile
{
    /// <summary>
    /// Body of a 403 answer: Index names the server text, Description is its fallback, Content
    /// carries the partial result (a JSON object after deserialisation).
    /// </summary>
    public class MobileForbiddenContentDto
    {
        public string Index { get; set; }

        public string Description { get; set; }

        public object Content { get; set; }
    }

    /// <summary>
    /// No member is named by the app.
    /// </summary>
    public enum CreatePicklisteError
    {
    }

    /// <summary>
    /// Same names and values as the app's PicklistenStatus, which it is mapped to.
    /// </summary>
    public enum MobilePicklistenStatus
    {
        Schwebend = 5,
        Angelegt = 10,
        InBearbeitung = 11,
        Gepickt = 20,
        InBox = 30,
        Abgeschlossen = 40
    }

    /// <summary>
    /// Same names and values as the app's KommissionierwagenStatus, which it is mapped to.
    /// </summary>
    public enum MobileKommissionierwagenStatus
    {
        Leer = 0,
        InBearbeitung = 1
    }
}
