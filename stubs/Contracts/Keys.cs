// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

namespace CYLATRO.Data.Contracts.Keys
{
    /// <summary>
    /// Key of an article. DataMapper also maps it straight onto the models' int Key, hence the
    /// conversion to int.
    /// </summary>
    public class ArtikelKey
    {
        public ArtikelKey()
        {
        }

        public ArtikelKey(int kArtikel)
        {
            this.kArtikel = kArtikel;
        }

        public int kArtikel { get; set; }

        public static implicit operator int(ArtikelKey key) => key.kArtikel;
    }

    public class BerechtigungKey
    {
        public int kBerechtigung { get; set; }
    }

    public class BoxPlatzKey
    {
        public int kBox { get; set; }
    }

    /// <summary>
    /// Key of an article in stock; the app builds it from the article key.
    /// </summary>
    public class LagerArtikelKey
    {
        public LagerArtikelKey()
        {
        }

        public LagerArtikelKey(int kArtikel)
        {
            this.kArtikel = kArtikel;
        }

        public int kArtikel { get; set; }
    }

    /// <summary>
    /// Composite key of a default place: warehouse first, article second.
    /// </summary>
    public class VorgabePlatzKey
    {
        public VorgabePlatzKey()
        {
        }

        public VorgabePlatzKey(int kWarenlager, int kArtikel)
        {
            this.kWarenlager = kWarenlager;
            this.kArtikel = kArtikel;
        }

        public int kWarenlager { get; set; }

        public int kArtikel { get; set; }
    }

    public class WarenLagerBereichKey
    {
        public WarenLagerBereichKey()
        {
        }

        public WarenLagerBereichKey(int kLagerBereich)
        {
            this.kLagerBereich = kLagerBereich;
        }

        public int kLagerBereich { get; set; }

        public static implicit operator int(WarenLagerBereichKey key) => key.kLagerBereich;
    }

    /// <summary>
    /// Key of a storage place. The app reads the number as kLagerPlatz and as kWarenLagerPlatz;
    /// both name the same value.
    /// </summary>
    public class WarenLagerPlatzKey
    {
        public WarenLagerPlatzKey()
        {
        }

        public WarenLagerPlatzKey(int kLagerPlatz)
        {
            this.kLagerPlatz = kLagerPlatz;
        }

        public int kLagerPlatz { get; set; }

        public int kWarenLagerPlatz => this.kLagerPlatz;

        public static implicit operator int(WarenLagerPlatzKey key) => key.kLagerPlatz;
    }

    public class WarenlagerKey
    {
        public WarenlagerKey()
        {
        }

        public WarenlagerKey(int kWarenlager)
        {
            this.kWarenlager = kWarenlager;
        }

        public int kWarenlager { get; set; }

        public static implicit operator int(WarenlagerKey key) => key.kWarenlager;
    }

    public class ZustandKey
    {
        public ZustandKey()
        {
        }

        public ZustandKey(int kZustand)
        {
            this.kZustand = kZustand;
        }

        public int kZustand { get; set; }
    }

    /// <summary>
    /// Identifies a manual workflow event and the object it is triggered for.
    /// </summary>
    public class WorkflowEventKey
    {
        public WorkflowEventKey()
        {
        }

        public WorkflowEventKey(int workflowEventId, int workflowTriggerId)
        {
            this.WorkflowEventId = workflowEventId;
            this.WorkflowTriggerId = workflowTriggerId;
        }

        public int WorkflowEventId { get; set; }

        public int WorkflowTriggerId { get; set; }
    }
}
