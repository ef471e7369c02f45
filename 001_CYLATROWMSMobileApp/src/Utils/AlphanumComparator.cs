/*
 * Orders strings by splitting them into runs of digits and runs of non-digits and comparing the
 * runs pairwise from the left. Digit runs compare by numeric value and other runs by culture-aware
 * string comparison, and the first unequal pair decides. A string that runs out of runs first
 * sorts before the other, and a null or non-string argument makes the result equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYLATRO.WMS.MobileApp.Utils
{
    /// <summary>
    /// Vergleicht Alphanumerische Strings intelligent
    /// </summary>
    public class AlphanumComparator : IComparer<object>
    {
        private enum ChunkType {Alphanumeric, Numeric};
        /// <summary>
        /// Returns true when ch is in the same class, digit or non-digit, as otherCh, the first
        /// character of the run being built; the first character of the other class ends the run.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
                type = ChunkType.Numeric;

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
                || (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two digit runs by numeric value without converting them, so runs of any length
        /// are ordered; leading zeros are ignored. Returns -1, 0 or 1.
        /// </summary>
        private static int CompareDigitRuns(string a, string b)
        {
            a = a.TrimStart('0');
            b = b.TrimStart('0');
            if (a.Length != b.Length) return a.Length < b.Length ? -1 : 1;
            return Math.Sign(string.CompareOrdinal(a, b));
        }

        public int Compare(object x, object y)
        {
            string s1 = x as string;
            string s2 = y as string;

            if (s1 == null || s2 == null)
            {
                return 0;
            }

            int thisMarker = 0, thisNumericChunk = 0;
            int thatMarker = 0;

            // Each pass reads one run from each string. For "Box2" against "Box10" the runs "Box"
            // are equal, then "2" meets "10", and the shorter run after trimming zeros is smaller,
            // so the result is -1.
            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                // A string with no runs left while the other still has some sorts first, so "Box"
                // comes before "Box1".
                if (thisMarker >= s1.Length) return -1;
                if (thatMarker >= s2.Length) return 1;
                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder();
                StringBuilder thatChunk = new StringBuilder();

                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;
                    
                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                int result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                    // Digit runs compare by value, so "Box2" sorts before "Box10"; runs of any
                    // length are ordered by value, and "007" equals "7".
                    int thisNumericChunkValue = CompareDigitRuns(thisChunk.ToString(), thatChunk.ToString());
                    // The digit-run comparison already returns -1, 0 or 1, and testing it against
                    // zero passes that sign on as the result.
                    thisNumericChunk = 0;

                    if (thisNumericChunkValue < thisNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisNumericChunkValue > thisNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    // This branch runs when either run is non-digits, so a digit run against a
                    // letter run, as in "1a" against "a1", is compared as text.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }
    }
}
