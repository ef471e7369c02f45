namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    ///  <para>Every field under the dbo.tFeldtyp schema is converted to an enum, all of them should be the same</para>
    /// </summary>
    public enum LagerPlatzStatus
    {
        /// <summary>
        /// Place status; values must match the server field type.
        /// </summary>
        Active = 0,
        Gespert = 1,
        InventurGespert = 2,
        Inactive = 3,
        Delete = 4
    }
}
