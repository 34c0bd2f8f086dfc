/*
 * Config value kinds numbered 0 to 5: string, int64, float64, and their array forms.
 */
using System;


public enum EMetaConfigType
{
    String = 0,

    Int64,

    Float64,

    StrArray,

    IntArray,

    FloatArray,
}
