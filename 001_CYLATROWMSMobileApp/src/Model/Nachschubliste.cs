using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// A kind of replenishment list with the total quantity still to move; BereitsInBearbeitung
    /// tells that someone else already works on it.
    /// </summary>
    public class Nachschubliste
    {
        public Nachschubliste(MobileNachschublisteType type, double menge)
        {
            Type = type;
            Menge = menge;
        }

        #region Properties

        public MobileNachschublisteType Type { get; set; }

        public double Menge { get; set; }

        public bool BereitsInBearbeitung { get; set; }

        #endregion Properties
    }
}
