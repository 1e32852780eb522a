/*
 * Concatenates byte arrays in argument order: {1,2} and {3} give {1,2,3}. No arguments give an
 * empty array, and a null element throws.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.UI.Component.ThermalPrinter.Utility
{
    public static class ByteSplicer
    {
        public static byte[] Combine(params byte[][] byteArrays)
        {
            ByteArrayBuilder byteArrayBuilder = new ByteArrayBuilder();
            foreach (byte[] b in byteArrays)
                byteArrayBuilder.Append((IEnumerable<byte>)b);
            return byteArrayBuilder.ToArray();
        }
    }
}
