using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    /// <summary>
    /// <para>
    ///  This enum describe the posible status of a Picklist. All of them are copied from the dbo.ePickListeStatus and should
    ///   be the same
    /// </para>
    /// 
    /// </summary>
    public enum PicklistenStatus 
    {
        /// <summary>
        /// Same numbers as the position status, plus InBearbeitung at 11.
        /// </summary>
        Schwebend = 5,
        Angelegt = 10,
        InBearbeitung = 11,
        Gepickt = 20,
        InBox = 30,
        Abgeschlossen = 40
    }  
}
