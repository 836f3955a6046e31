/*
 * Appends timestamped debug lines to text files on the user's desktop. Each call opens the file,
 * writes one line and closes it.
 */
using System;
using System.IO;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Debug Logger
    /// </summary>
    public class Logger
    {
        public static void Log(string a_sMsg)
        {
            StreamWriter file = new StreamWriter(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                + "\\EncoderDSC_Log.txt", true);
            // The timestamp uses a 12-hour clock with milliseconds and AM/PM.
            file.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + 
                ": " + a_sMsg);
            file.Close();
        }

        /// <summary>
        /// Same as Log, but it writes to a second file so two streams of messages can be kept
        /// apart.
        /// </summary>
        public static void Log2(string a_sMsg)
        {
            StreamWriter file = new StreamWriter(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                + "\\EncoderDSC_Log2.txt", true);
            file.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + 
                ": " + a_sMsg);
            file.Close();
        }
    }
}
