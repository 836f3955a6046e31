/*
 * Talks to an encoder box over a serial link. Connected opens or closes the port named by Port,
 * SetResolutions sends the resolution of each axis and checks for a one-byte acknowledgement, and
 * GetTicks polls the current counts of both axes. Port must be set before connecting and cannot
 * change while connected. Both commands need an open connection, and on any exception they close
 * the port and clear the flag before rethrowing, so callers must reconnect after a failure.
 */
using System;
using ASCOM.Utilities;
using ASCOM.Interface;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace ASCOM.EncoderDsc
{
	public class BBoxProtocol : ICommProtocol
	{
		private SerialPort serialPort;
		private bool m_bConnected;
		private Regex m_regex;
		private string m_sPort = string.Empty;

		public BBoxProtocol()
		{
			// Matches a reply such as "+01234 -00567": two optionally signed digit runs separated
			// by one whitespace character, captured as iRa and iDec.
			m_regex = new Regex (@"(?<iRa>[+-]?\d*)\s(?<iDec>[+-]?\d*)");
		}

		~BBoxProtocol()
		{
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
				// The port is opened only on a change from false to true; setting true while
				// already connected does nothing, while setting false always closes the port.
				if (value && !m_bConnected)
				{
					try
					{
						if (m_sPort == string.Empty)
						{
							throw new Exception("Serial port not specified.");
						}

						// Fixed at 9600 baud, 8 data bits, no parity and one stop bit; reads and
						// writes time out after 5000 ms, which reaches the command methods as an
						// exception.
						serialPort = new SerialPort(m_sPort, 9600, Parity.None, 8, StopBits.One);
						serialPort.Handshake = Handshake.None;
						serialPort.ReadTimeout = 5000;
						serialPort.WriteTimeout = 5000;
						serialPort.Open();
						serialPort.DiscardInBuffer();

						m_bConnected = true;
					}
					catch (Exception ex)
					{
						// Any failure while opening, including an empty port name, leaves the port
						// closed and is rethrown as SerialConnectionFailedException with the
						// original message.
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

		public void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution)
		{
			if (!m_bConnected)
			{
				throw new SerialNotConnectedException("SetResolutions called without a connection.");
			}
			try
			{
				serialPort.DiscardInBuffer();

				// set resolutions
				string sCmd = string.Format("Z +{0:D5} +{1:D5}\r", a_iAzimuthResolution, a_iAltitudeResolution);

				// Each resolution is padded to at least five digits after a literal plus sign, so
				// 8192 and 4000 become "Z +08192 +04000\r".
				serialPort.Write(sCmd);
				
				// result should be an asterisk (*)
				int iResult = serialPort.ReadByte();
				// Bytes after the acknowledgement are dropped so they cannot prefix the next
				// reply.
				serialPort.DiscardInBuffer();

				string sResult = ((char)iResult).ToString();

				if (sResult != "*")
				{
					throw new SerialCommandFailedException("Invalid return from SetResolutions command.");
				}
			}
			catch (Exception)
			{
				Connected = false;
				throw;
			}
		}

		public void GetTicks(out int a_iAzimuthTicks, out int a_iAltitudeTicks)
		{
			if (!m_bConnected)
			{
				throw new SerialNotConnectedException("GetTicks called without a connection.");
			}

			try
			{
				serialPort.DiscardInBuffer();

				serialPort.Write("Q");

				string sLine = string.Empty;

				// result can be a large integer, representing ticks
				for (int i = 0; i < 13; i++)
				{
					// Exactly 13 bytes are read; a shorter reply blocks until the 5000 ms read
					// timeout throws.
					sLine += ((char)serialPort.ReadByte()).ToString();					
				}
			
				if (m_regex.IsMatch(sLine))
				{
					Match matched = m_regex.Match(sLine);
				
					a_iAzimuthTicks = int.Parse(matched.Groups["iRa"].Value);
					a_iAltitudeTicks = int.Parse(matched.Groups["iDec"].Value);
				}
				else
				{
					throw new SerialCommandFailedException("Invalid Return from GetTicks command: " + sLine);
				}
			}
			catch (Exception)
			{
				Connected = false;
				throw;
			}

		}
	}
}
