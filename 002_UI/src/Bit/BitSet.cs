namespace Bit
{
    /// <summary>
    /// 比特集：第 i 位存于 bits[i >> 6] 的第 (i & 0x3f) 位，与服务器下发的 long 数组一致
    /// (见 UserData.Serialization*ToBytes)。置位超出长度时自动扩展。
    /// </summary>
    public class BitSet
    {
        public long[] bits;

        public BitSet(int length)
        {
            bits = new long[(length >> 6) + ((length & 0x3f) == 0 ? 0 : 1)];
        }

        public bool Get(int index)
        {
            int word = index >> 6;
            if (index < 0 || word >= bits.Length)
            {
                return false;
            }
            return (bits[word] & (1L << (index & 0x3f))) != 0;
        }

        public void Set(int index)
        {
            int word = index >> 6;
            if (word >= bits.Length)
            {
                System.Array.Resize(ref bits, word + 1);
            }
            bits[word] |= 1L << (index & 0x3f);
        }
    }
}
