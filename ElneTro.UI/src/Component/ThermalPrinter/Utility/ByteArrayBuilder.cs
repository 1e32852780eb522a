/*
 * Collects bytes in a MemoryStream through chained Append calls and hands them back as a new array
 * or as base64. Writes go to the current stream position. After Rewind or Seek, further appends
 * overwrite existing bytes instead of inserting, and Length stays the stream's full length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElneTro.UI.Component.ThermalPrinter.Utility
{
    public class ByteArrayBuilder : IDisposable
    {
        private const byte StreamTrue = (byte)1;
        private const byte StreamFalse = (byte)0;
        public int Length { get { return (int)this.store.Length; } }
        private MemoryStream store = new MemoryStream();

        public ByteArrayBuilder Append(byte b)
        {
            this.AddBytes(new byte[1] { b });
            return this;
        }

        public ByteArrayBuilder Append(IEnumerable<byte> b)
        {
            // Arrays are written directly, while other sequences are copied to an array first. A
            // null argument throws.
            if (b is byte[])
            {
                this.AddBytes((byte[])b);
                return this;
            }
            this.AddBytes(b.ToArray<byte>());
            return this;
        }

        /// <summary>
        /// Swaps in an empty stream, so Length drops back to zero.
        /// </summary>
        public void Clear()
        {
            this.store.Close();
            this.store.Dispose();
            this.store = new MemoryStream();
        }

        public void Rewind() => this.store.Seek(0L, SeekOrigin.Begin);

        public void Seek(int position) => this.store.Seek((long)position, SeekOrigin.Begin);

        public byte[] ToArray()
        {
            byte[] b = new byte[this.Length];
            // GetBuffer can be longer than the data, so only Length bytes are copied. The result
            // never shares memory with the stream.
            Array.Copy((Array)this.store.GetBuffer(), (Array)b, this.Length);
            return b;
        }

        public override string ToString() => Convert.ToBase64String(this.ToArray());

        private void AddBytes(byte[] byteArray) => this.store.Write(byteArray, 0, byteArray.Length);

        private byte[] GetBytes(int length)
        {
            byte[] buffer = new byte[length];
            // A length of zero returns an empty array without reading. Otherwise it reads from the
            // current position and throws ApplicationException if fewer bytes are left.
            return length <= 0 || this.store.Read(buffer, 0, length) == length ? buffer : throw new ApplicationException("Buffer did not contain " + length.ToString() + " bytes");
        }

        public void Dispose()
        {
            this.store.Close();
            this.store.Dispose();
        }
    }
}
