/*
 * Maps a printer reference to a new printer instance on each call. EPSON and SAM4S get their own
 * classes, BORNE32 gets its Printer, and DRIVER gets the BORNE32 PrinterGraphic. Matching is exact
 * and case-sensitive, so any other value, including null, throws NotImplementedException.
 */
using System;
using System.IO.Ports;

namespace ElneTro.UI.Component.ThermalPrinter
{
    public static class ThermalPrinterFactory
    {
        public static IThermalPrinter Get(string thermalPrinterReference)
        {
            IThermalPrinter printer;

            //cashier printer : epson, sam
            switch (thermalPrinterReference)
            {
                case "EPSON": printer = new ElneTro.UI.Component.ThermalPrinter.EPSON.Printer(); break;
                case "SAM4S": printer = new ElneTro.UI.Component.ThermalPrinter.SAM4S.Printer(); break;

                case "BORNE32": printer = new ElneTro.UI.Component.ThermalPrinter.BORNE32.Printer(); break;
                case "DRIVER": printer = new ElneTro.UI.Component.ThermalPrinter.BORNE32.PrinterGraphic(); break;

                default: throw new NotImplementedException("THERMAL_PRINTER_NOT_SUPPORTED");
            }
            return printer;
        }
    }
}
