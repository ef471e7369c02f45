// Stand-in for the mobile server's contract library (CYLATRO.Data.Contracts): transfer objects with only the members the app uses.

using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand
{
    /// <summary>
    /// A condition an article can be booked into.
    /// </summary>
    public class MobileZustandDto
    {
        public ZustandKey ZustandKey { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }
    }
}
