/*
 * Tests one bit by position, where offset 0 is the least significant bit. For 0x80, IsBitSet(7) is
 * true and IsBitSet(0) is false.
 */
namespace ElneTro.UI.Component.ThermalPrinter.Utility
{
    public static class ByteExtensions
    {
        public static bool IsBitSet(this byte b, int offset) => ((int)b & 1 << offset) != 0;

        public static bool IsBitNotSet(this byte b, int offset) => ((int)b & 1 << offset) == 0;
    }
}
