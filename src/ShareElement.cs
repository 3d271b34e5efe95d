/*
 * Small helpers: filling bytes, ordinal string comparison, an ordinal string comparer, and the
 * largest absolute value, which scales the spectrum drawing.
 */
using System;
using System.Collections.Generic;

namespace OBDATEC
{
    public static class ShareElement
    {
        /// <summary>
        /// 前 count 个字节置为 value
        /// </summary>
        public static void memset(byte[] bytes, byte value, int count)
        {
            // A count larger than the array throws IndexOutOfRangeException.
            for (int i = 0; i < count; i++)
            {
                bytes[i] = value;
            }
        }

        /// <summary>
        /// strA 按序号排在 strB 之后时为 true
        /// </summary>
        public static bool CarmpareString(string strA, string strB)
        {
            // Ordinal comparison uses UTF-16 code units, so "B" sorts before "a" and "10" before
            // "9".
            return string.CompareOrdinal(strA, strB) > 0;
        }
    }

    public static class myAlgorithm
    {
        /// <summary>
        /// 前 len 个值的最大绝对值
        /// </summary>
        public static float GetAbsMaxValue(float[] data, int len)
        {
            // Starting at 0 means a len of 0 gives 0, which makes DrawCurveBase skip the curve.
            float fMax = 0;
            for (int i = 0; i < len; i++)
            {
                fMax = Math.Max(fMax, Math.Abs(data[i]));
            }
            return fMax;
        }
    }

    public class MyDictionaryComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.Ordinal);
        }

        public int GetHashCode(string obj)
        {
            // The ordinal hash matches the ordinal Equals, so keys that are equal hash alike.
            return StringComparer.Ordinal.GetHashCode(obj);
        }
    }
}
