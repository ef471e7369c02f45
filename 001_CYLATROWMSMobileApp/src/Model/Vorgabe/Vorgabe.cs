/*
 * Extends the equality of VorgabePlatzKey with the storage place name and the storage area, and
 * keeps GetHashCode consistent with it.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Vorgabe
{
    public class Vorgabe : VorgabePlatzKey
    {
        public string LagerPlatzName { get; set; }

        public WarenLagerBereich.WarenLagerBereich LagerBereich { get; set; }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // Reached only when the base already matches. The type check keeps other
            // VorgabePlatzKey objects unequal to a Vorgabe.
            return obj is Vorgabe other && Equals(other);
        }

        protected bool Equals(Vorgabe other)
        {
            // The cast to object selects the base Equals(object) overload rather than this
            // protected one. The name is compared by string value and the area by its own Equals.
            return base.Equals((object)other)
                && string.Equals(LagerPlatzName, other.LagerPlatzName)
                && Equals(LagerBereich, other.LagerBereich);
        }

        public override int GetHashCode()
        {
            // Mixes the three hashes with repeated multiply-by-397 and xor. A null name or area
            // contributes 0, matching the way Equals treats two nulls as equal.
            return (base.GetHashCode() * 397 ^ (LagerPlatzName != null ? LagerPlatzName.GetHashCode() : 0)) * 397 ^ (LagerBereich != null ? LagerBereich.GetHashCode() : 0);
        }
    }
}
