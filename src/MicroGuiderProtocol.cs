/*
 * Drives encoder boxes over a serial line at 9600 baud, 8 data bits, no parity and one stop bit.
 * Connected opens or closes the port. SetResolutions sends both axis resolutions and checks a
 * one-character reply, and GetTicks polls both encoder counts. Both commands share serialPort and
 * need an open connection, and any exception inside them sets Connected to false before
 * rethrowing, so the caller must reconnect after a failed exchange. Port may only change while
 * disconnected.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Text.RegularExpressions;

namespace ASCOM.EncoderDsc
{
    public class MicroGuiderProtocol : ICommProtocol
    {
        public MicroGuiderProtocol()
        {
            // Matches two five-digit counts, each with an optional sign, separated by one
            // whitespace character, as in "+01234 -00567".
            m_regex = new Regex(@"(?<iRa>[+-]?\d{5})\s(?<iDec>[+-]?\d{5})");
        }

        ~MicroGuiderProtocol()
        {
            // The finalizer goes through the Connected setter, so the port is closed when the
            // object is collected.
            Connected = false;
        }

        public string Port
        {
            get
            {
                return m_sPort;
            }

            set
            {
                if (Connected)
                {
                    throw new Exception("You must disconnect from the telescope before accessing its configuration settings.");
                }

                m_sPort = value;
            }
        }

        public bool Connected
        {
            get
            {
                return m_bConnected;
            }

            set
            {
                // Setting true while already connected does nothing, and the port is not reopened.
                if (value && !m_bConnected)
                {
                    try
                    {
                        if (m_sPort == string.Empty)
                        {
                            throw new Exception("Serial port not specified.");
                        }

                        serialPort = new SerialPort(
                            m_sPort,
                            9600,
                            Parity.None,
                            8,
                            StopBits.One);

                        serialPort.Handshake = Handshake.None;

                        serialPort.ReadTimeout = 5000; // milliseconds
                        serialPort.WriteTimeout = 5000; // milliseconds
                        serialPort.Open();

                        // Drops any bytes already waiting, so the first command reads only its own
                        // reply.
                        serialPort.DiscardInBuffer();

                        m_bConnected = true;
                    }
                    catch (Exception ex)
                    {
                        // The port may already have been created or opened when the failure
                        // happens, so it is closed and the error is rethrown as
                        // SerialConnectionFailedException with the original message.
                        CloseSerialPort();
                        m_bConnected = false;
                        throw new SerialConnectionFailedException(ex.Message);
                    }
                }
                else if (!value)
                {
                    // Repeating a disconnect does nothing extra, because CloseSerialPort checks
                    // for null and IsOpen.
                    CloseSerialPort();
                    m_bConnected = false;
                }
            }
        }

        private void CloseSerialPort()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }

        public void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution)
        {
            if (!m_bConnected)
                throw new SerialNotConnectedException("SetResolutions called without a connection.");

            try
            {
                serialPort.DiscardInBuffer();

                // For resolutions 4000 and 4000 the command is "R4000\t4000\r", with a tab between
                // the values and a carriage return at the end.
                String sCommand = String.Format("R{0:D}\t{1:D}\r", a_iAzimuthResolution, a_iAltitudeResolution);

                // Characters go out one at a time with a 10 ms pause after each, so an
                // 11-character command takes about 110 ms.
                for (int i = 0; i < sCommand.Length; ++i)
                {
                    serialPort.Write(sCommand.Substring(i, 1));
                    Thread.Sleep(10);
                }

                // Blocks up to the 5000 ms ReadTimeout for a single reply byte, which must be 'R'.
                // A timeout throws and so also disconnects.
                int iResponse = serialPort.ReadByte();
                serialPort.DiscardInBuffer();
                if (((Char)iResponse).ToString() != "R")
                    throw new SerialCommandFailedException("Invalid return from SetResolutions command.");
            }
            catch
            {
                // Any failure, including the invalid-reply exception above, closes the connection
                // before the exception propagates unchanged.
                Connected = false;
                throw;
            }
        }

        public void GetTicks(out int a_iAzimuthTicks, out int a_iAltitudeTicks)
        {
            if (!m_bConnected)
                throw new SerialNotConnectedException("GetTicks called without a connection.");

            try
            {
                serialPort.DiscardInBuffer();
                serialPort.Write("Q");
                String sResult = String.Empty;
                // Reads exactly 13 bytes, the length of "+01234 -00567", and each read may wait up
                // to 5000 ms.
                for (int i = 0; i < 13; ++i)
                {
                    sResult += ((Char)serialPort.ReadByte()).ToString();
                }

                // The pattern may match anywhere in the 13 characters, so "+01234 -00567" gives
                // azimuth 1234 and altitude -567.
                if (m_regex.IsMatch(sResult))
                {
                    Match m = m_regex.Match(sResult);
                    a_iAzimuthTicks = int.Parse(m.Groups["iRa"].Value);
                    a_iAltitudeTicks = int.Parse(m.Groups["iDec"].Value);
                }
                else
                {
                    throw new SerialCommandFailedException("Invalid Return from GetTicks command: " + sResult);
                }
            }
            catch
            {
                Connected = false;
                throw;
            }


        }

        private SerialPort serialPort;
        private string m_sPort = string.Empty;
        private bool m_bConnected;
        private Regex m_regex;

    }
}
