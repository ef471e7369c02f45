namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    ///  <para>Every field under the dbo.tFeldtyp schema is converted to an enum, all of them should be the same</para>
    /// </summary>
    public enum LagerPlatzTyp
    {
        /// <summary>
        /// Values are gapped, 2 is unused; keep them matching the server field type.
        /// </summary>
        Standard = 0,
        Regalplatz = 1,
        Wareneingang = 3,
        Pickwagen = 4,
        Klaerplatz = 5,
        Boxenplatz = 6,
        Palettenplatz = 7,
        Ladenlokal = 8,
        Umlagerungsplatz = 9,
        Systemplatz = 10,
        Retourenplatz = 11
    }
}
