namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich
{
    /// <summary>
    ///  <para>Every field under the dbo.tFeldtyp schema is converted to an enum, all of them should be the same</para>
    /// </summary>
    public enum WarenLagerBereichTyp
    {
        /// <summary>
        /// Area type; values must match the server field type.
        /// </summary>
        Standard = 0,
        Kommissionierbereich = 1,
        Nachschubbereich = 2
    }
}
