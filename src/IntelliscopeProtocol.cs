/*
 * Talks to an encoder board over a serial port using a text protocol. Connected opens or closes
 * the port, and Port can only change while disconnected. GetTicks sends "Q" and reads a fixed
 * 13-character reply, then parses two signed five-digit counts with a regular expression.
 * SetResolutions does nothing for this board. Any failure while reading drops the connection
 * before the exception is rethrown.
 */
using System.IO.Ports;
using System;
using System.Text.RegularExpressions;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// The protocol used by the Arduino board to communicate with the EncoderDSC driver
    /// </summary>
    public class IntelliscopeProtocol : ICommProtocol
    {
        private SerialPort              serialPort;
        private bool                    m_bConnected;
        private Regex                   m_regex;
        private string                  m_sPort = string.Empty;

        public IntelliscopeProtocol()
        {
            // Matches a sign and five digits, one whitespace character, then a sign and five
            // digits. That is 13 characters in all, which sets how many bytes GetTicks reads.
            m_regex = new Regex(@"(?<iRa>[+-]\d{5})\s(?<iDec>[+-]\d{5})");
        }

        /// <summary>
        /// Finalization closes the port if it is still open.
        /// </summary>
        ~IntelliscopeProtocol()
        {
            this.Connected = false;
        }

        public string Port
        {
            get {return this.m_sPort;}
            set
            {
                // Port must remain static while connected
                if(this.Connected)
                {
                    throw new Exception("You must disconnect from the telescope before accessing its configuration settings.");
                }

                this.m_sPort = value;
            }
        }
        
        public bool Connected
        {
            get {return this.m_bConnected;}
            set
            {
                // Setting true while already connected does nothing. Setting false always closes
                // the port.
                if(value && !this.m_bConnected)
                {
                    
                    try
                    {
                        if (this.m_sPort == string.Empty)
                        {
                            throw new Exception("Serial port not specified.");
                        }

                        this.serialPort              = new SerialPort(this.m_sPort,
                                                                        9600,
                                                                        Parity.None,
                                                                        8,
                                                                        StopBits.One);
                        this.serialPort.Handshake    = Handshake.None;
                        // Reads and writes throw after half a second, so a board that does not
                        // answer fails GetTicks quickly.
                        this.serialPort.ReadTimeout  = 500;
                        this.serialPort.WriteTimeout = 500;
                        this.serialPort.Open();
                        this.serialPort.DiscardInBuffer();
                        this.m_bConnected = true;
                    }
                    catch (Exception ex)
                    {
                        // The open error is rewrapped with the driver's serial connection error
                        // code after the port is closed.
                        this.CloseSerialPort();
                        this.m_bConnected = false;
                        throw new SerialConnectionFailedException(ex.Message);
                    }
                }
                else if(!value)
                {
                    this.CloseSerialPort();
                    this.m_bConnected = false;
                }
            }
        }

        private void CloseSerialPort()
        {
            if (this.serialPort != null && this.serialPort.IsOpen)
            {
                this.serialPort.Close();
            }
        }

        /// <summary>
        /// This method needs no connection and sends nothing.
        /// </summary>
        public void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution)
        {
            // Nothing to do here, the driver does not need to tell the Arduino how many ticks
            // the encoders have.
        }

        public void GetTicks(out int a_iAzimuthTicks, out int a_iAltitudeTicks)
        {
            if(!m_bConnected)
            {
                throw new SerialNotConnectedException("GetTicks called without a connection.");
            }

            try
            {
                // Clear the buffer
                this.serialPort.DiscardInBuffer();
                // Stale bytes are cleared first so the 13 bytes read below all belong to this
                // reply.
                this.serialPort.DiscardOutBuffer();

                // Command the Arduino to send tick values
                this.serialPort.Write("Q");
                
                // String to receive result
                string readAll = string.Empty;
                // Exactly 13 bytes are read, the whole reply.
                for (int i = 0; i < 13;i++)
                {
                    readAll += ((char)this.serialPort.ReadByte()).ToString();
                }

                // Parse the result
                if (this.m_regex.IsMatch(readAll))
                {
                    // Parse the return response into an integer value
                    Match match = m_regex.Match(readAll);
                    // The first group is the azimuth count and the second the altitude count. Both
                    // may be negative: "+01234 -00056" gives 1234 and -56.
                    a_iAzimuthTicks = int.Parse(match.Groups["iRa"].Value);
                    a_iAltitudeTicks = int.Parse(match.Groups["iDec"].Value);
                }
                else
                {
                    throw new SerialCommandFailedException("Invalid Return from GetTicks command: " + readAll);
                }
            }
            catch
            {
                // A timeout, a malformed reply or a parse error all close the port.
                Connected = false;
                throw;
            }
        }
    }
}
