/*
 * Five on/off flags, each false until set, for the best-before date process, two shipping
 * processes, and the shipping-box process alone or combined with RoKo.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLager.Options
{
    /// <summary>
    /// Warehouse options that decide which processes are active.
    /// </summary>
    public class BasicWarenLagerOptions
    {
        #region Properties

        public bool IstProzessMhdAktiv { get; set; }

        public bool IstVersandprozessEazyShippingAktiv { get; set; }

        public bool IstVersandprozessRoKoAktiv { get; set; }

        public bool IstVersandboxenProzessAktiv { get; set; }

        public bool IstVersandboxenProzessmitRoKoAktiv { get; set; }

        #endregion Properties
    }
}
