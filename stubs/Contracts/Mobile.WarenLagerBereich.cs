// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerBereich
{
    public class MobileWarenLagerBereichDto
    {
        public WarenLagerBereichKey LagerBereichKey { get; set; }

        public string Kuerzel { get; set; }
    }
}
