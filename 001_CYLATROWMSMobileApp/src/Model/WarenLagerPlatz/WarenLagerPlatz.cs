namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Storage place with name, status and type.
    /// </summary>
    public class WarenLagerPlatz : KeyObject
    {
        #region Properties

        public string Name { get; set; }

        public LagerPlatzStatus Status { get; set; }

        public LagerPlatzTyp Typ { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies key, name, status and type, e.g. from a place of the demo data into a variant.
        /// </summary>
        public void AssignValuesFrom(WarenLagerPlatz other)
        {
            Key = other.Key;
            Name = other.Name;
            Status = other.Status;
            Typ = other.Typ;
        }

        #endregion Methods
    }
}
