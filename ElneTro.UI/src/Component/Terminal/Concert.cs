/*
 * Exposes six ASCII control characters as one-character strings: ENQ (0x05), ACK (0x06), NAK
 * (0x15), STX (0x02), ETX (0x03) and EOT (0x04). Each getter builds a new string on every read.
 */
using System;

namespace ElneTro.UI.Component.Terminal
{
    public class Concert
    {
        public static String ENQ
        {
            get
            {
                return '\u0005'.ToString();
            }
        }
        public static String ACK
        {
            get
            {
                return '\u0006'.ToString();
            }
        }
        public static String NACK
        {
            get
            {
                // This getter uses a string literal, and ToString on a string returns the same
                // text, so the result has the same form as the char-based getters.
                return "\u0015".ToString();
            }
        }
        public static String STX
        {
            get
            {
                return '\u0002'.ToString();
            }
        }
        public static String ETX
        {
            get
            {
                return '\u0003'.ToString();
            }
        }
        public static String EOT
        {
            get
            {
                return '\u0004'.ToString();
            }
        }
    }
}
