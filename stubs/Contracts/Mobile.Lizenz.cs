// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using System;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lizenz
{
    public class MobileLizenzDto
    {
        public bool Active { get; set; }

        public DateTime? Exprires { get; set; }

        public int Limited { get; set; }
    }

    /// <summary>
    /// The licences the app asks for.
    /// </summary>
    public class MobileMdeLizenzDto
    {
        public MobileLizenzDto MdeLizenz { get; set; }

        public MobileLizenzDto MhdChargenSeriennummernLizenz { get; set; }
    }
}
