// Stand-in for the ASCOM Platform: the profile store and the time utilities that the driver uses.
using System;
using System.Collections.Generic;
using System.IO;

namespace ASCOM.Utilities
{
    /// <summary>
    /// Driver settings, kept in one text file per device type under the user's application-data
    /// folder. Each line is "id TAB name TAB value"; the name "" holds the registered description.
    /// </summary>
    public class Profile
    {
        public Profile()
        {
            DeviceType = "Telescope";
        }

        public string DeviceType { get; set; }

        public void Register(string id, string description)
        {
            WriteValue(id, "", description);
        }

        public void Unregister(string id)
        {
            Dictionary<string, string> values = Read();
            foreach (string key in new List<string>(values.Keys))
            {
                if (key.StartsWith(id + "\t"))
                {
                    values.Remove(key);
                }
            }
            Write(values);
        }

        public void WriteValue(string id, string name, string value)
        {
            Dictionary<string, string> values = Read();
            values[id + "\t" + name] = value;
            Write(values);
        }

        public string GetValue(string id, string name)
        {
            string value;
            return Read().TryGetValue(id + "\t" + name, out value) ? value : "";
        }

        private string FilePath
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ASCOM");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, DeviceType + ".profile");
            }
        }

        private Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string path = FilePath;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        values[parts[0] + "\t" + parts[1]] = parts[2];
                    }
                }
            }
            return values;
        }

        private void Write(Dictionary<string, string> values)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines.ToArray());
        }
    }

    /// <summary>
    /// Time helpers.
    /// </summary>
    public class Util
    {
        public DateTime UTCDate
        {
            get { return DateTime.UtcNow; }
        }

        /// <summary>
        /// Julian date of a UTC time: 2451545.0 at 2000-01-01 12:00 UTC.
        /// </summary>
        public double DateUTCToJulian(DateTime date)
        {
            return 2451545.0 + (date - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
        }
    }
}
