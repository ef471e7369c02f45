/*
 * Pairs a source box place with a target box place; both properties are plain.
 */
namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz
{
    public class BoxPlatzUmlagern : ObservableObject
    {

        #region Properties

        public BoxPlatz QuellBox { get; set; }

        public BoxPlatz ZielBox { get; set; }

        #endregion Properties

    }
}
