namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// 
    /// <para> This enum represents the status of a Kommissionierwagen</para>
    /// 
    /// </summary>
    public enum KommissionierwagenStatus
    {
        /// <summary>
        /// Cart status, either empty or being worked on.
        /// </summary>
        Leer = 0,
        InBearbeitung = 1
    }
}
