/*
 * Sends bytes as they are to a Windows print queue (winspool.drv): the queue is opened by name,
 * one RAW document of one page receives the bytes, and the queue is closed again. The printer's
 * driver does not touch RAW data, so ESC/POS commands reach the printer. Windows only: elsewhere
 * the first call throws DllNotFoundException.
 */
using System;
using System.Runtime.InteropServices;

namespace ElneTro.UI.Component.ThermalPrinter.Utility
{
    public static class RawPrinterHelper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DocInfo
        {
            public string DocName;
            public string OutputFile;
            public string DataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr printer);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr printer, int level, ref DocInfo document);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        /// <summary>
        /// True when the queue took every byte; false when the queue cannot be opened or refuses
        /// the document.
        /// </summary>
        public static bool SendBytesToPrinter(string printerName, byte[] bytes)
        {
            if (!OpenPrinter(printerName, out IntPtr printer, IntPtr.Zero))
                return false;
            try
            {
                var document = new DocInfo { DocName = "Ticket", DataType = "RAW" };
                if (StartDocPrinter(printer, 1, ref document) == 0)
                    return false;
                try
                {
                    if (!StartPagePrinter(printer))
                        return false;
                    try
                    {
                        return WritePrinter(printer, bytes, bytes.Length, out int written) && written == bytes.Length;
                    }
                    finally
                    {
                        EndPagePrinter(printer);
                    }
                }
                finally
                {
                    EndDocPrinter(printer);
                }
            }
            finally
            {
                ClosePrinter(printer);
            }
        }
    }
}
