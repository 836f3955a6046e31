using ASCOM.Utilities;

namespace ASCOM.EncoderDsc.Tests
{
    /// <summary>
    /// Gives each test the driver's profile entry it needs, whatever an earlier run left there.
    /// </summary>
    internal static class Profiles
    {
        public const string DriverID = "ASCOM.EncoderDsc.Telescope";

        /// <summary>
        /// Removes the driver's entry, then writes the given name/value pairs.
        /// </summary>
        public static void Reset(params string[] a_namesAndValues)
        {
            Profile profile = new Profile();
            profile.Unregister(DriverID);
            for (int i = 0; i < a_namesAndValues.Length; i += 2)
            {
                profile.WriteValue(DriverID, a_namesAndValues[i], a_namesAndValues[i + 1]);
            }
        }

        public static string Get(string a_sName)
        {
            return new Profile().GetValue(DriverID, a_sName);
        }
    }
}
