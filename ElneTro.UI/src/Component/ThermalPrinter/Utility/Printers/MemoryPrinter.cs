/*
 * Collects everything written through Writer in memory. No Reader is set. GetAllData returns a
 * copy of the bytes written so far, and that copy is independent of later writes.
 */
using System.IO;
using System.IO.Ports;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Printers

{
    public class MemoryPrinter : BasePrinter
    {
        private readonly MemoryStream _ms;
        public MemoryPrinter()
        {
            _ms = new MemoryStream();
            Writer = new BinaryWriter(_ms);
        }

        ~MemoryPrinter() => Dispose(false);

        public byte[] GetAllData() => _ms.ToArray();

        /// <summary>
        /// Closes and disposes of the Memory Stream
        /// </summary>
        protected override void OverridableDispose()
        {
            _ms?.Close();
            _ms?.Dispose();
        }
    }
}
