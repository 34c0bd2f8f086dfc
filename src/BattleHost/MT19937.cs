using System;

/// <summary>
/// 64-bit Mersenne Twister (MT19937-64): the seeded random engine of RandomHelper in the battle host
/// and the battle client. The same seed gives the same sequence, so a battle replays alike on both.
/// </summary>
public class MT19937
{
    private const int NN = 312;
    private const int MM = 156;
    private const UInt64 MATRIX_A = 0xB5026F5AA96619E9UL;
    private const UInt64 UPPER_MASK = 0xFFFFFFFF80000000UL;
    private const UInt64 LOWER_MASK = 0x7FFFFFFFUL;

    private UInt64[] mt = new UInt64[NN];
    private int mti;

    public MT19937(UInt64 seed)
    {
        mt[0] = seed;
        for (mti = 1; mti < NN; mti++)
        {
            mt[mti] = 6364136223846793005UL * (mt[mti - 1] ^ (mt[mti - 1] >> 62)) + (UInt64)mti;
        }
    }

    /// <summary>
    /// 随机数，范围 [0, n)
    /// </summary>
    public UInt64 IntN(UInt64 n)
    {
        return Next() % n;
    }

    private UInt64 Next()
    {
        UInt64 x;
        if (mti >= NN)
        {
            int i;
            for (i = 0; i < NN - MM; i++)
            {
                x = (mt[i] & UPPER_MASK) | (mt[i + 1] & LOWER_MASK);
                mt[i] = mt[i + MM] ^ (x >> 1) ^ ((x & 1UL) != 0 ? MATRIX_A : 0UL);
            }
            for (; i < NN - 1; i++)
            {
                x = (mt[i] & UPPER_MASK) | (mt[i + 1] & LOWER_MASK);
                mt[i] = mt[i + (MM - NN)] ^ (x >> 1) ^ ((x & 1UL) != 0 ? MATRIX_A : 0UL);
            }
            x = (mt[NN - 1] & UPPER_MASK) | (mt[0] & LOWER_MASK);
            mt[NN - 1] = mt[MM - 1] ^ (x >> 1) ^ ((x & 1UL) != 0 ? MATRIX_A : 0UL);
            mti = 0;
        }

        x = mt[mti++];
        x ^= (x >> 29) & 0x5555555555555555UL;
        x ^= (x << 17) & 0x71D67FFFEDA60000UL;
        x ^= (x << 37) & 0xFFF7EEE000000000UL;
        x ^= (x >> 43);
        return x;
    }
}
