namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Address and name of a paired scanner; two descriptions are equal when the address is.
    /// </summary>
    public class BluetoothDeviceDescription
    {
        public BluetoothDeviceDescription(string identifier, string name)
        {
            Identifier = identifier;
            Name = name;
        }

        #region Properties

        public string Identifier { get; }

        public string Name { get; }

        #endregion Properties

        public override bool Equals(object obj)
        {
            return obj is BluetoothDeviceDescription other && Identifier == other.Identifier;
        }

        public override int GetHashCode()
        {
            return Identifier?.GetHashCode() ?? 0;
        }
    }
}
