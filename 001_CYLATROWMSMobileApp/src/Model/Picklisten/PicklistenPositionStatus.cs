using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    /// <summary>
    /// <para>
    ///  This enum describe the posible status of a PicklistenPositon. All of them are copied from the dbo.ePicklistePositionStatus 
    ///  and should be the same
    /// </para>
    /// </summary>
    public enum PicklistenPositionStatus
    {
        /// <summary>
        /// Values must match the server; order follows progress, Schwebend first.
        /// </summary>
        Schwebend = 5,
        Angelegt = 10,
        Gepickt = 20,    
        InBox = 30,
        Abgeschlossen = 40
    }
}
