namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    /// <summary>
    /// <para>Represents the additional state of a box, like Teillieferung, Vorkommission etc.</para>
    /// </summary>
    public enum BoxPlatzInfo
    {
        /// <summary>
        /// Box has no order assigned.
        /// </summary>
        NoAuftrag = 0,
        Teillieferung = 1,
        Vorkommissionieren = 2,
        Sperre = 3,
        Prio = 4,
        NichtKomplett = 5,
        Druckfehler = 6
    }
}
