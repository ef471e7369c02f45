// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.TransferObjects.Workflow
{
    /// <summary>
    /// Kind of object a workflow event runs for; the number is sent in the workflow URLs.
    /// </summary>
    public enum WorkflowObjectId
    {
        Default = 0,
        Artikel = 1,
        ArtikelNummer = 2,
        Auftrag = 3,
        Bestellung = 4,
        Lieferantenbestellung = 5,
        Picklist = 6,
        Positionen = 7,
        Packstueck = 8,
        BoxenFuellen = 9
    }

    public class MobileDispatcherEventInfoDto
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public WorkflowObjectId ObjectId { get; set; }
    }
}
