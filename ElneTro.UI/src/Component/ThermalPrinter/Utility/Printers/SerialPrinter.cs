/*
 * Opens the serial port in the constructor, so a missing or busy port throws before Writer or
 * Reader exist. Writer and Reader then share the port's base stream.
 */
using System.IO.Ports;
using System.Threading.Tasks;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Printers
{
    public class SerialPrinter : BasePrinter
    {
        private readonly SerialPort _serialPort;

        public SerialPrinter(string portName, int baudRate)
        {
            _serialPort = new SerialPort(portName, baudRate);
            _serialPort.Open();

            Writer = new System.IO.BinaryWriter(_serialPort.BaseStream);
            Reader = new System.IO.BinaryReader(_serialPort.BaseStream);
        }
        protected override void OverridableDispose()
        {
            _serialPort?.Close();
            _serialPort?.Dispose();
            // Disposal blocks the calling thread for 250 ms after the port is closed.
            Task.Delay(250).Wait();
        }
    }
}
