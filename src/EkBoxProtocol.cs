/*
 * Links the driver to an encoder board over a serial port using a binary protocol. Connected opens
 * or closes the port, and Port can only change while disconnected. SetResolutions sends both
 * encoder tick counts and waits for an acknowledgement. GetTicks asks for the current counts and
 * rebuilds them from four bytes. Both commands throw unless connected, and any failure during a
 * command drops the connection before the exception is rethrown.
 */
using System.IO.Ports;
using System;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// The protocol used by the EKBox board
    /// </summary>
    public class EkBoxProtocol : ICommProtocol
    {
        private SerialPort      serialPort;
        private bool            m_bConnected;
        private string          m_sPort = string.Empty;

        /// <summary>
        /// Nothing is opened here; the port name must be set and Connected set to true before any
        /// command.
        /// </summary>
        public EkBoxProtocol()
        {

        }

        /// <summary>
        /// Finalization closes the port if it is still open.
        /// </summary>
        ~EkBoxProtocol()
        {
            this.Connected = false;
        }

        public string Port
        {
            get { return this.m_sPort; }
            set
            {
                // Port must remain static while connected
                if (this.Connected)
                {
                    throw new Exception("You must disconnect from the telescope before accessing its configuration settings.");
                }

                this.m_sPort = value;
            }
        }

        public bool Connected
        {
            get { return this.m_bConnected; }
            set
            {
                // Setting true while already connected does nothing, so the open port and its
                // buffers are left alone.
                if (value && !this.m_bConnected)
                {

                    try
                    {
                        if (this.m_sPort == string.Empty)
                        {
                            throw new Exception("Serial port not specified.");
                        }

                        // The link is fixed at 9600 baud, 8 data bits, no parity and one stop bit.
                        this.serialPort = new SerialPort(this.m_sPort,
                                                         9600,
                                                         Parity.None,
                                                         8,
                                                         StopBits.One);
                        this.serialPort.Handshake    = Handshake.None;
                        // A reply that takes longer than five seconds makes the read throw.
                        this.serialPort.ReadTimeout  = 5000;
                        this.serialPort.WriteTimeout = 5000;
                        this.serialPort.Open();
                        // Bytes that were already waiting are dropped so the first reply is not
                        // misread.
                        this.serialPort.DiscardInBuffer();
                        this.m_bConnected = true;
                    }
                    catch (Exception ex)
                    {
                        // Whatever failed, whether no port name or an open error, the port is
                        // closed and the message is rewrapped with the driver's serial connection
                        // error code.
                        this.CloseSerialPort();
                        this.m_bConnected = false;
                        throw new SerialConnectionFailedException(ex.Message);
                    }
                }
                else if (!value)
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

        public void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution)
        {
            if(!m_bConnected)
            {
                throw new SerialNotConnectedException("SetResolutions called without a connection.");
            }

            try
            {
                // The frame is 'z' followed by two 16-bit values, low byte first, with altitude
                // before azimuth even though the parameters are in the other order. For example,
                // 4000 ticks is sent as 160, 15.
                byte[] ticks = new byte[5];
                ticks[0] = (byte) ('z');
                ticks[1] = (byte) (a_iAltitudeResolution % 256);
                ticks[2] = (byte) (a_iAltitudeResolution / 256);
                ticks[3] = (byte) (a_iAzimuthResolution % 256);
                ticks[4] = (byte) (a_iAzimuthResolution / 256);
                this.serialPort.Write(ticks, 0, 5);
                // The board must answer with the single byte 'r'. Any other byte counts as a
                // failed command.
                if (((char) this.serialPort.ReadByte()).ToString() != "r")
                {
                    throw new SerialCommandFailedException("Invalid return from SetResolutions command.");
                }
            }
            catch
            {
                // Any error, including a read timeout, closes the port before the exception goes
                // to the caller.
                Connected = false;
                throw;
            }
        }

        public void GetTicks(out int a_iAzimuthTicks, out int a_iAltitudeTicks)
        {
            if(!m_bConnected)
            {
                throw new SerialNotConnectedException("GetTicks called without a connection.");
            }

            try
            {
                // Command the board to send tick values
                byte[] ticks = new byte[1];
                ticks[0] = (byte) ('y');
                int[] readbuffer = new int[4];
                this.serialPort.Write(ticks, 0, 1);
                // The reply is four bytes: altitude low and high, then azimuth low and high. Each
                // count is therefore 0 to 65535. For example, bytes 160, 15 give 160 + 256 × 15 =
                // 4000.
                readbuffer[0] = this.serialPort.ReadByte();
                readbuffer[1] = this.serialPort.ReadByte();
                readbuffer[2] = this.serialPort.ReadByte();
                readbuffer[3] = this.serialPort.ReadByte();

                // Calculate position
                a_iAltitudeTicks = readbuffer[0] + 256 * readbuffer[1];
                a_iAzimuthTicks = readbuffer[2] + 256 * readbuffer[3];
            }
            catch
            {
                Connected = false;
                throw;
            }
        }
    }
}
