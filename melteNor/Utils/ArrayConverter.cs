/*
 * Converts byte arrays to integers and compares object arrays element by element by reference.
 */
using System;
using System.Collections.Generic;

namespace melteNor.Utils
{
    public static class ArrayConverter
    {
        /// <summary>
        /// Every 4 bytes become one Int32 in the machine's byte order, so 8 bytes give 2 values; a
        /// length not divisible by 4 throws.
        /// </summary>
        public static int[] ToInt32(byte[] buf)
        {
            int count = buf.Length / 4;
            if (count * 4 != buf.Length)
                throw new ArgumentOutOfRangeException("Array ha invalid size");
            List<int> val = new List<int>(count);
            for (int i = 0; i < count; i ++)
                val.Add(BitConverter.ToInt32(buf, i * 4));

            return val.ToArray();
        }

        public static bool IsElementsEquals(object[] arr1, object[] arr2)
        {
            if (arr1 == null && arr2 == null)
                return true;
            if (arr1 == null || arr2 == null)
                return false;
            if (arr1.Length != arr2.Length)
                return false;
            // != on object compares references, so two separately boxed equal numbers count as
            // different.
            for (int i = 0; i < arr1.Length; i++)
                if (arr1[i] != arr2[i])
                    return false;
            return true;
        }
    }
}
