/*
 * Holds the client's two Lizenz objects, MdeLizenz and MhdChargenSeriennummernLizenz.
 */
namespace CYLATRO.WMS.MobileApp.Model.Lizenz
{
    public class ClientLizenzen
    {
        public Lizenz MdeLizenz { get; set; }

        public Lizenz MhdChargenSeriennummernLizenz { get; set; }
    }
}
