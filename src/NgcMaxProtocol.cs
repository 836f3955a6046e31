/*
 * Opens a 9600-baud 8N1 serial link through Connected and polls both encoder counts with a "Q"
 * query in GetTicks. SetResolutions does nothing, so calibration values never reach the device.
 * GetTicks needs an open connection, and any exception it raises first sets Connected to false, so
 * the caller must reconnect. Port may only change while disconnected.
 */
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace ASCOM.EncoderDsc
{
    public class NgcMaxProtocol : ICommProtocol
    {
        public NgcMaxProtocol()
        {
            // Each count must carry an explicit + or - sign, so "+01234 -00567" matches and "01234
            // 00567" does not.
            m_regex = new Regex(@"(?<iRa>[+-]\d{5})\s(?<iDec>[+-]\d{5})");
        }

        ~NgcMaxProtocol()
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
                // Setting true while already connected does nothing.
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

                        // Drops bytes left from before the connection, so the first query reads
                        // only its own reply.
                        serialPort.DiscardInBuffer();

                        m_bConnected = true;
                    }
                    catch (Exception ex)
                    {
                        // Closes whatever was opened before the failure and rethrows it as
                        // SerialConnectionFailedException with the original message.
                        CloseSerialPort();
                        m_bConnected = false;
                        throw new SerialConnectionFailedException(ex.Message);
                    }
                }
                else if (!value)
                {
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

        /// <summary>
        /// Accepts any values and returns at once, even when disconnected, so callers can invoke it
        /// for every protocol without a check.
        /// </summary>
        public void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution)
        {
            // NGC-MAX does not have a feature for calibrating encoder resolutions.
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
                // Reads exactly 13 bytes after sending "Q", each read waiting up to 5000 ms.
                for (int i = 0; i < 13; ++i)
                {
                    sResult += ((Char)serialPort.ReadByte()).ToString();
                }

                // "+01234 -00567" gives azimuth 1234 and altitude -567. Anything else, including a
                // reply missing a sign, throws SerialCommandFailedException.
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
                // Any failure, including a read timeout, disconnects before the exception
                // propagates unchanged.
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
