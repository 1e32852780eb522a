/*
 * Base of the printer targets. A subclass opens its target (serial port, file, memory) and sets
 * Writer, and Reader where it reads back. Write hands the bytes over at once. Dispose closes the
 * Writer and the Reader, then lets the subclass release its target; a finalizer passes false, so
 * only the subclass's own cleanup runs.
 */
using System;
using System.IO;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Printers
{
    public abstract class BasePrinter : IDisposable
    {
        protected BinaryWriter Writer { get; set; }

        protected BinaryReader Reader { get; set; }

        public virtual void Write(byte[] bytes)
        {
            Writer.Write(bytes);
            Writer.Flush();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Writer?.Close();
                Reader?.Close();
            }
            OverridableDispose();
        }

        protected abstract void OverridableDispose();
    }
}
