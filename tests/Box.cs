using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    /// <summary>
    /// Runs the encoder box stand-in on port COM0 in the working folder, where the driver looks
    /// for it, and moves its counts as a user moves the telescope.
    /// </summary>
    internal sealed class Box : IDisposable
    {
        public const string Port = "COM0";

        private readonly Process m_process;
        private readonly BlockingCollection<string> m_lines = new BlockingCollection<string>();

        public Box(int a_iAzimuth, int a_iAltitude)
        {
            // The driver's 100 ms position timer runs on the thread pool, which the test runner and
            // this class's output reader also take threads from
            System.Threading.ThreadPool.SetMinThreads(16, 16);
            ProcessStartInfo info = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EncoderBox.exe") + "\" " + Port + " " + a_iAzimuth + " " + a_iAltitude);
            info.WorkingDirectory = Environment.CurrentDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            m_process = Process.Start(info);
            m_process.OutputDataReceived += (sender, e) => { if (e.Data != null) m_lines.Add(e.Data); };
            m_process.BeginOutputReadLine();
            WaitFor("ready " + Port);
        }

        public void Move(int a_iAzimuth, int a_iAltitude)
        {
            m_process.StandardInput.WriteLine(a_iAzimuth + " " + a_iAltitude);
            m_process.StandardInput.Flush();
            WaitFor("counts az=" + a_iAzimuth + " alt=" + a_iAltitude);
        }

        /// <summary>
        /// Waits for a line of the stand-in's output that starts with the given text.
        /// </summary>
        public void WaitFor(string a_sStart)
        {
            string line;
            do
            {
                Assert.True(m_lines.TryTake(out line, 10000), "The encoder box did not print " + a_sStart);
            }
            while (!line.StartsWith(a_sStart));
        }

        public void Dispose()
        {
            m_process.StandardInput.WriteLine("quit");
            m_process.StandardInput.Close();
            m_process.WaitForExit(5000);
        }
    }
}
