namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Model object identified by its database key; objects with the same key are equal. An object
    /// without a key (0) is equal only to itself.
    /// </summary>
    public class KeyObject : ObservableObject
    {
        public KeyObject()
        {
        }

        public KeyObject(int key)
        {
            Key = key;
        }

        public int Key { get; set; }

        public override bool Equals(object obj)
        {
            return obj is KeyObject other && other.Key == Key && (Key != 0 || ReferenceEquals(this, other));
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }
}
