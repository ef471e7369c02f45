/*
 * Error for one article entry: its list index, a resource name and an error text.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class ArtikelError : KeyObject
    {
        public int ListIndex { get; set; }

        public string ErrorRessource { get; set; }

        public string ErrorText { get; set; }
    }
}
