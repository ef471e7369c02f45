/*
 * Gives a keyed box place its string id.
 */
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    public class BoxPlatz : KeyObject
    {
        #region Properties

        public string BoxPlatzId { get; set; }

        #endregion Properties
    }
}
