/*
 * Holds a name, a second custom name and a string value as one article detail entry. Its
 * properties are plain and send no notifications.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelDetail : ObservableObject
    {
        public ArtikelDetail()
        {
        }

        public ArtikelDetail(string name, string customName, string value)
        {
            Name = name;
            CustomName = customName;
            Value = value;
        }

        #region Properties
        
        public string Name { get; set; }

        public string CustomName { get; set; }

        public string Value { get; set; }

        #endregion
    }
}
