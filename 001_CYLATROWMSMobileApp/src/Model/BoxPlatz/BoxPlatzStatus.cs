namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    /// <summary>
    /// <para>Represents the status of a box, like empty, 
    /// assigned to an order and printed.</para>
    /// 
    /// <para>
    ///  This enum should be the same as bxpfb.eBoxPlatzStatus
    /// </para>
    /// </summary>
    public enum BoxPlatzStatus
    {
        /// <summary>
        /// Values are gapped; keep the numbers, they must match the server side.
        /// </summary>
        Leer = 10,
        BestellungZugewiesen = 20,
        BestellungNichtKomplett = 25,
        Gedruckt = 30
    }
}
