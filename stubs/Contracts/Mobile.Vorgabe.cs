// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Vorgabe
{
    /// <summary>
    /// Default place of an article in a warehouse.
    /// </summary>
    public class MobileVorgabeDto
    {
        public VorgabePlatzKey Key { get; set; }

        public string LagerPlatzName { get; set; }

        public MobileWarenLagerBereichDto LagerBereich { get; set; }
    }
}
