// EncoderBox stands in for the serial encoder box (EKBox, BBox, NGC-MAX, Intelliscope or
// MicroGuider) on machines that lack the hardware. Run it under Mono:
//
//     mono EncoderBox.exe PORT [AZ ALT]
//
// It opens a pseudo-terminal, links PORT (for example COM0) in the current folder to the slave
// end, and answers the driver's commands with the two encoder counts. Lines "AZ ALT" typed on
// standard input set new counts, as if the telescope were moved by hand; "quit" or the end of
// standard input ends it. Lines written to standard output:
//
//     ready COM0 -> /dev/pts/N                  once the link exists
//     counts az=A alt=B                         whenever the counts are set
//     resolutions az=A alt=B (EkBox|BBox|MicroGuider)   whenever resolutions are received
//
// The driver opens the link with System.IO.Ports.SerialPort, which under Mono 6.8 also needs
// LD_PRELOAD=stubs/serialpty/serialpty.so (see the README).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ASCOM.EncoderDsc.EncoderBox
{
    internal static class Program
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 256;
        private const int TCSANOW = 0;
        private const int EINTR = 4;
        private const int EAGAIN = 11;

        // "Z ..." or "R..." commands longer than this without a '\r' are taken as noise.
        private const int MAX_LINE = 64;

        [DllImport("libc", SetLastError = true)]
        private static extern int posix_openpt(int a_iFlags);

        [DllImport("libc", SetLastError = true)]
        private static extern int grantpt(int a_iFd);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlockpt(int a_iFd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int a_iFd);

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string a_sPath, int a_iFlags);

        [DllImport("libc", SetLastError = true)]
        private static extern int close(int a_iFd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int a_iFd, byte[] a_buffer, IntPtr a_count);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int a_iFd, byte[] a_buffer, IntPtr a_count);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int a_iFd, byte[] a_termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int a_iFd, int a_iAction, byte[] a_termios);

        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] a_termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string a_sTarget, string a_sLink);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlink(string a_sPath);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr readlink(string a_sPath, byte[] a_buffer, IntPtr a_size);

        private static readonly object m_lock = new object();
        private static readonly Regex m_bboxRegex = new Regex(@"^Z\s*([+-]?\d{1,9})\s+([+-]?\d{1,9})$");
        private static readonly Regex m_microGuiderRegex = new Regex(@"^R([+-]?\d{1,9})\s+([+-]?\d{1,9})$");
        private static readonly List<byte> m_pending = new List<byte>();
        private static int m_iAzimuth;
        private static int m_iAltitude;
        private static int m_iMaster = -1;
        private static int m_iSlave = -1;
        private static string m_sPort;
        private static string m_sSlave;
        private static bool m_bLinked;

        private static int Main(string[] a_args)
        {
            if ((a_args.Length != 1 && a_args.Length != 3)
                || (a_args.Length == 3
                    && (!int.TryParse(a_args[1], out m_iAzimuth) || !int.TryParse(a_args[2], out m_iAltitude))))
            {
                Console.Error.WriteLine("usage: mono EncoderBox.exe PORT [AZ ALT]");
                return 2;
            }

            m_sPort = a_args[0];
            try
            {
                OpenPty();
                MakeLink();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("error: " + ex.Message);
                Cleanup();
                return 1;
            }

            Console.CancelKeyPress += delegate { Cleanup(); };
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();

            Say("ready {0} -> {1}", m_sPort, m_sSlave);
            Say("counts az={0} alt={1}", m_iAzimuth, m_iAltitude);

            string sLine;
            while ((sLine = Console.In.ReadLine()) != null)
            {
                sLine = sLine.Trim();
                if (sLine.Length == 0)
                {
                    continue;
                }

                if (sLine == "quit")
                {
                    break;
                }

                string[] parts = sLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int iAzimuth, iAltitude;
                if (parts.Length != 2 || !int.TryParse(parts[0], out iAzimuth) || !int.TryParse(parts[1], out iAltitude))
                {
                    Console.Error.WriteLine("error: expected \"AZ ALT\" or \"quit\", got \"{0}\"", sLine);
                    continue;
                }

                lock (m_lock)
                {
                    m_iAzimuth = iAzimuth;
                    m_iAltitude = iAltitude;
                }

                Say("counts az={0} alt={1}", iAzimuth, iAltitude);
            }

            Cleanup();
            return 0;
        }

        private static void OpenPty()
        {
            m_iMaster = posix_openpt(O_RDWR | O_NOCTTY);
            if (m_iMaster < 0 || grantpt(m_iMaster) != 0 || unlockpt(m_iMaster) != 0)
            {
                throw new Exception("cannot open a pseudo-terminal, errno " + Marshal.GetLastWin32Error());
            }

            m_sSlave = Marshal.PtrToStringAnsi(ptsname(m_iMaster));

            // The slave end stays open here, so the line survives the driver closing the port.
            m_iSlave = open(m_sSlave, O_RDWR | O_NOCTTY);
            if (m_iSlave < 0)
            {
                throw new Exception("cannot open " + m_sSlave + ", errno " + Marshal.GetLastWin32Error());
            }

            // Raw mode, so bytes pass unchanged (no echo, no '\r' to '\n' mapping). The buffer is
            // larger than struct termios.
            byte[] termios = new byte[256];
            if (tcgetattr(m_iSlave, termios) != 0)
            {
                throw new Exception("tcgetattr failed, errno " + Marshal.GetLastWin32Error());
            }

            cfmakeraw(termios);
            if (tcsetattr(m_iSlave, TCSANOW, termios) != 0)
            {
                throw new Exception("tcsetattr failed, errno " + Marshal.GetLastWin32Error());
            }
        }

        private static void MakeLink()
        {
            // An old link of that name is replaced; anything else of that name is left alone.
            if (ReadLink(m_sPort) != null)
            {
                unlink(m_sPort);
            }

            if (symlink(m_sSlave, m_sPort) != 0)
            {
                throw new Exception("cannot link " + m_sPort + " to " + m_sSlave + ", errno " + Marshal.GetLastWin32Error());
            }

            m_bLinked = true;
        }

        private static string ReadLink(string a_sPath)
        {
            byte[] buffer = new byte[4096];
            long lLength = (long) readlink(a_sPath, buffer, (IntPtr) buffer.Length);
            return lLength < 0 ? null : Encoding.UTF8.GetString(buffer, 0, (int) lLength);
        }

        private static void Cleanup()
        {
            lock (m_lock)
            {
                // The link is removed only if it still points at this box's line.
                if (m_bLinked && ReadLink(m_sPort) == m_sSlave)
                {
                    unlink(m_sPort);
                }

                m_bLinked = false;
                if (m_iSlave >= 0)
                {
                    close(m_iSlave);
                    m_iSlave = -1;
                }

                if (m_iMaster >= 0)
                {
                    close(m_iMaster);
                    m_iMaster = -1;
                }
            }
        }

        private static void ReadLoop()
        {
            byte[] buffer = new byte[256];
            while (true)
            {
                long lCount = (long) read(m_iMaster, buffer, (IntPtr) buffer.Length);
                if (lCount < 0)
                {
                    int iError = Marshal.GetLastWin32Error();
                    if (iError == EINTR || iError == EAGAIN)
                    {
                        continue;
                    }

                    if (m_iMaster < 0)
                    {
                        return;
                    }

                    // EIO would mean no slave is open; it is kept open, so just wait.
                    Thread.Sleep(50);
                    continue;
                }

                for (int i = 0; i < lCount; i++)
                {
                    m_pending.Add(buffer[i]);
                }

                ProcessPending();
            }
        }

        /// <summary>
        /// Answers every whole command at the front of m_pending, and leaves a partial one there
        /// until the rest arrives.
        /// </summary>
        private static void ProcessPending()
        {
            while (m_pending.Count > 0)
            {
                char cCommand = (char) m_pending[0];
                if (cCommand == 'Q')
                {
                    m_pending.RemoveAt(0);
                    int iAzimuth, iAltitude;
                    GetCounts(out iAzimuth, out iAltitude);
                    Send(Encoding.ASCII.GetBytes(FormatCount(iAzimuth) + "\t" + FormatCount(iAltitude)));
                }
                else if (cCommand == 'y')
                {
                    m_pending.RemoveAt(0);
                    int iAzimuth, iAltitude;
                    GetCounts(out iAzimuth, out iAltitude);
                    Send(new byte[]
                    {
                        (byte) (iAltitude & 0xFF), (byte) ((iAltitude >> 8) & 0xFF),
                        (byte) (iAzimuth & 0xFF), (byte) ((iAzimuth >> 8) & 0xFF)
                    });
                }
                else if (cCommand == 'z')
                {
                    if (m_pending.Count < 5)
                    {
                        return;
                    }

                    int iAltitude = m_pending[1] + 256 * m_pending[2];
                    int iAzimuth = m_pending[3] + 256 * m_pending[4];
                    m_pending.RemoveRange(0, 5);
                    Say("resolutions az={0} alt={1} (EkBox)", iAzimuth, iAltitude);
                    Send(new byte[] { (byte) 'r' });
                }
                else if (cCommand == 'Z' || cCommand == 'R')
                {
                    // The command runs to '\r'. A byte that cannot be part of it, or a very long
                    // line, means the first byte was noise: skip it and look again.
                    int iEnd = 1;
                    while (iEnd < m_pending.Count && iEnd <= MAX_LINE
                           && m_pending[iEnd] != '\r' && "0123456789+- \t".IndexOf((char) m_pending[iEnd]) >= 0)
                    {
                        iEnd++;
                    }

                    if (iEnd == m_pending.Count)
                    {
                        return;
                    }

                    if (m_pending[iEnd] != '\r')
                    {
                        m_pending.RemoveAt(0);
                        continue;
                    }

                    string sCommand = Encoding.ASCII.GetString(m_pending.GetRange(0, iEnd).ToArray());
                    Match match = (cCommand == 'Z' ? m_bboxRegex : m_microGuiderRegex).Match(sCommand);
                    if (!match.Success)
                    {
                        // Not a command after all: skip its first byte and look again.
                        m_pending.RemoveAt(0);
                        continue;
                    }

                    m_pending.RemoveRange(0, iEnd + 1);
                    Say("resolutions az={0} alt={1} ({2})",
                        int.Parse(match.Groups[1].Value),
                        int.Parse(match.Groups[2].Value),
                        cCommand == 'Z' ? "BBox" : "MicroGuider");
                    Send(new byte[] { (byte) (cCommand == 'Z' ? '*' : 'R') });
                }
                else
                {
                    m_pending.RemoveAt(0);
                }
            }
        }

        private static void GetCounts(out int a_iAzimuth, out int a_iAltitude)
        {
            lock (m_lock)
            {
                a_iAzimuth = m_iAzimuth;
                a_iAltitude = m_iAltitude;
            }
        }

        // A sign and at least five digits: 1234 gives "+01234", -567 gives "-00567".
        private static string FormatCount(int a_iCount)
        {
            return (a_iCount < 0 ? "-" : "+") + Math.Abs((long) a_iCount).ToString("D5");
        }

        private static void Send(byte[] a_data)
        {
            int iDone = 0;
            while (iDone < a_data.Length)
            {
                byte[] rest = new byte[a_data.Length - iDone];
                Array.Copy(a_data, iDone, rest, 0, rest.Length);
                long lCount = (long) write(m_iMaster, rest, (IntPtr) rest.Length);
                if (lCount < 0)
                {
                    int iError = Marshal.GetLastWin32Error();
                    if (iError != EINTR && iError != EAGAIN)
                    {
                        Console.Error.WriteLine("error: write failed, errno " + iError);
                        return;
                    }

                    continue;
                }

                iDone += (int) lCount;
            }
        }

        private static void Say(string a_sFormat, params object[] a_args)
        {
            lock (Console.Out)
            {
                Console.Out.WriteLine(a_sFormat, a_args);
                Console.Out.Flush();
            }
        }
    }
}
