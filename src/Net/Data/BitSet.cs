using System;

namespace Bit
{
    /// <summary>
    /// A row of flags kept 64 to a long (bit i is bit i % 64 of bits[i / 64]), the form in which
    /// the server sends the reward and purchase flags (a length, then the longs).
    /// </summary>
    [Serializable]
    public class BitSet
    {
        public long[] bits;

        public BitSet(int nbits)
        {
            bits = new long[(nbits >> 6) + ((nbits & 0x3f) == 0 ? 0 : 1)];
        }

        /// <summary>Whether flag index is set; flags past the end are not.</summary>
        public bool Get(int index)
        {
            int word = index >> 6;
            if (index < 0 || word >= bits.Length)
            {
                return false;
            }
            return (bits[word] & (1L << (index & 0x3f))) != 0;
        }

        /// <summary>Sets flag index, growing the row when it is past the end.</summary>
        public void Set(int index)
        {
            int word = index >> 6;
            if (word >= bits.Length)
            {
                Array.Resize(ref bits, word + 1);
            }
            bits[word] |= 1L << (index & 0x3f);
        }

        /// <summary>How many flags are set.</summary>
        public int Cardinality()
        {
            int count = 0;
            foreach (long word in bits)
            {
                count += System.Numerics.BitOperations.PopCount((ulong)word);
            }
            return count;
        }
    }
}
