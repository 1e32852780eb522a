/*
 * Drives a payment terminal over a serial line with a control-character handshake. SendAmount
 * opens the port and sends ENQ, and every later step happens in the DataReceived handler, which
 * moves CommunicationStatus from EnqSent to DataSent to EotSent as ACKs arrive. The handler also
 * answers the terminal's own ENQ, reads its reply frame to set TransactionStatus and CardNumber,
 * and records the closing EOT. Callers learn the outcome by watching TransactionStatus and
 * CommunicationStatus, which are written from the serial event thread. Stop, a NACK or a port
 * error close the port and reset both statuses to Aborted and Init.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace ElneTro.UI.Component.Terminal.Ingenico
{
    public class ICT220: ITerminal
    {

        /// <summary>
        /// Built in the constructor; Stop disposes it and sets it to null when it is open.
        /// </summary>
        private SerialPort serialPort;

        public CommunicationStatus CommunicationStatus { get; set; }
        public TransactionStatus TransactionStatus { get; set; }

        public string ResponseData { get; set; }
        public string CardNumber { get; set; }
        public string TransactionId { get; set; }
        public string TransactionTicket { get; set; }

        /// <summary>
        /// Cart amount kept by SendAmount so the handler can build the amount frame when the first
        /// ACK arrives.
        /// </summary>
        private decimal _amount;

        public ICT220()
        {
            // Line settings have to match the terminal's: 7 data bits, even parity, one stop bit
            // and XOn/XOff flow control; the port is only opened later, in SendAmount.
            serialPort = new SerialPort(Common.Param.Instance.TER_PORT);
            serialPort.BaudRate = 9600;
            serialPort.Parity = Parity.Even;
            serialPort.StopBits = StopBits.One;
            serialPort.DataBits = 7;
            serialPort.Handshake = Handshake.XOnXOff;
            serialPort.RtsEnable = true;
            serialPort.Encoding = Encoding.ASCII;
            // ReadByte in the frame loop waits up to this many milliseconds, about 16.7 minutes,
            // before throwing TimeoutException.
            serialPort.ReadTimeout = 1000000;
            serialPort.ReadBufferSize = 140960;
            serialPort.DtrEnable = true;
            serialPort.DiscardNull = true;
            // Handlers are attached once here; every protocol step after the first ENQ runs in
            // them.
            serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
        }

        /// <summary>
        /// Closes the port only if it is open, but always resets the statuses to Aborted and Init;
        /// it is also the failure path for SendAmount and for the frame reader.
        /// </summary>
        public void Stop()
        {
            if (serialPort?.IsOpen == true)
            {
                serialPort.Dispose();
                serialPort.Close();
                serialPort = null;
            }

            TransactionStatus = TransactionStatus.Aborted;
            CommunicationStatus = CommunicationStatus.Init;
        }

        /// <summary>
        /// Statuses are set before Open, so if opening or writing throws, the catch calls Stop and
        /// the caller sees Aborted rather than InProgress. The method returns right after ENQ.
        /// </summary>
        public void SendAmount(ViewModel.Cart cart)
        {
            try
            {
                _amount = cart.Amount;
                TransactionStatus = TransactionStatus.InProgress;
                CommunicationStatus = CommunicationStatus.EnqSent;
                ResponseData = string.Empty;

                serialPort.Open();
                serialPort.Write(Concert.ENQ);

            }
            catch
            {
                Stop();
            }
        }

        /// <summary>
        /// A line error ends the transaction the same way Stop does, closing the port passed as
        /// sender.
        /// </summary>
        private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            SerialPort s = (SerialPort)sender;

            if (s.IsOpen)
            {
                s.Dispose();
                s.Close();
                s = null;
            }

            TransactionStatus = TransactionStatus.Aborted;
            CommunicationStatus = CommunicationStatus.Init;
        }

        /// <summary>
        /// Each branch compares the whole text of one read, so a control character only matches
        /// when it arrives alone; EOT followed by ENQ in one read has its own branch. Any
        /// exception, including Substring on an empty read, is caught and ignored, leaving the
        /// statuses as they were.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort port = (SerialPort)sender;

            try
            {
                string res = port.ReadExisting();

                if (res == Concert.ACK)
                {
                    // The first ACK answers our ENQ, so the amount frame goes out; the second
                    // confirms that frame, so EOT follows. An ACK in any other state is ignored.
                    if (CommunicationStatus == CommunicationStatus.EnqSent)
                    {
                        string reponse = "05";
                        // Amount in cents, truncated: 12.34 gives 1234 and then 00001234, and
                        // 12.345 also gives 1234. PadLeft never shortens, so 1,000,000.00 or more
                        // gives a field longer than 8.
                        int montant = (int)(_amount * 100);
                        string montant2 = montant.ToString().PadLeft(8, '0');
                        string ticket = "1";
                        string type = "1";
                        string devise = "0";
                        string codeIsoDevise = "978";
                        string filler = "          ";

                        // The body before ETX is 26 characters: 2 + 8 + 1 + 1 + 1 + 3 + 10.
                        string trame = reponse + montant2 + ticket + type + devise + codeIsoDevise + filler + Concert.ETX;

                        // LRC is the XOR of every body character including ETX but not STX,
                        // appended as one character after ETX.
                        byte somme = 0;

                        foreach (var x in trame)
                        {
                            somme ^= Convert.ToByte(x);
                        }

                        // The final frame is STX, body, ETX and LRC, 29 characters in all.
                        trame = Concert.STX + trame + Convert.ToChar(somme);
                        port.Write(trame);

                        CommunicationStatus = CommunicationStatus.DataSent;
                    }
                    else if (CommunicationStatus == CommunicationStatus.DataSent)
                    {
                        port.Write(Concert.EOT);
                        CommunicationStatus = CommunicationStatus.EotSent;
                    }

                    return;
                }
                else if (res == Concert.NACK)
                {
                    // A NACK from the terminal ends the transaction just as Stop does.
                    if (port.IsOpen)
                    {
                        port.Dispose();
                        port.Close();
                        port = null;
                    }

                    TransactionStatus = TransactionStatus.Aborted;
                    CommunicationStatus = CommunicationStatus.Init;

                    return;
                }
                else if (res == Concert.ENQ)
                {
                    // The terminal opens its reply with ENQ; answering ACK lets it send the result
                    // frame.
                    port.Write(Concert.ACK);
                    CommunicationStatus = CommunicationStatus.EnqReceived;

                    return;
                }
                else if (res.Substring(0, 1) == Concert.STX)
                {
                    // The frame ends with ETX and the LRC byte that follows it, which may come in
                    // the same read or a later one.
                    while (res.IndexOf(Concert.ETX[0]) < 0 || res.IndexOf(Concert.ETX[0]) == res.Length - 1)
                    {
                        if (port.IsOpen)
                        {
                            try
                            {
                                char t = (char)port.ReadByte();
                                res += t.ToString();
                            }
                            catch (Exception)
                            {
                                Stop();
                            }

                        }
                        else
                        {
                            Stop();
                        }
                    }

                    // res[0] is STX, so index 3 is the third body character; '0' marks success and
                    // characters 13 to 28 become CardNumber, any other value aborts. A frame
                    // shorter than 29 characters makes Substring throw, and the catch then skips
                    // the ACK below.
                    switch (res[3])
                    {
                        case '0':
                            TransactionStatus = TransactionStatus.Completed;
                            CardNumber = res.Substring(13, 16);
                            break;
                        default:
                            TransactionStatus = TransactionStatus.Aborted;
                            break;
                    }

                    // The frame is acknowledged whatever its status, so the terminal can close
                    // with EOT.
                    port.Write(Concert.ACK);

                    CommunicationStatus = CommunicationStatus.DataReceived;

                    return;
                }
                else if (res == Concert.EOT)
                {
                    // EOT ends the exchange; the port stays open.
                    CommunicationStatus = CommunicationStatus.EotReceived;

                    return;
                }
                else if (res == Concert.EOT + Concert.ENQ)
                {
                    CommunicationStatus = CommunicationStatus.EotReceived;

                    return;
                }
            }
            catch
            {

            }
        }

        public void Init()
        {

        }
    }
}
