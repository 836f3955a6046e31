/*
 * Tests ScopeSettings and the profile entry behind it. Values saved by one ScopeSettings must be
 * read by a new one, and out-of-range values throw and are not written. Registering adds the
 * entry. An interface type no longer listed is replaced by the first listed, both when the
 * Telescope is created and in the setup window.
 */
using System.Windows.Forms;
using ASCOM.Utilities;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedThroughTheProfile()
        {
            // With no entry, InterfaceType defaults to the first listed protocol.
            Profiles.Reset();
            ScopeSettings settings = new ScopeSettings(Profiles.DriverID);
            Assert.Equal(ProtocolFactory.ProtocolNames[0], settings.InterfaceType);
            settings.Name = "Dob";
            settings.AzimuthTicks = 8192;
            settings.ReverseAzimuthTicks = true;
            settings.SiteLatitude = 52.5;
            settings.InterfaceType = "Orion Intelliscope";
            settings.Save();

            // A new instance reads back from the profile, so this checks Save rather than the
            // first object's own fields.
            ScopeSettings loaded = new ScopeSettings(Profiles.DriverID);
            Assert.Equal("Dob", loaded.Name);
            Assert.Equal(8192, loaded.AzimuthTicks);
            Assert.True(loaded.ReverseAzimuthTicks);
            Assert.Equal(52.5, loaded.SiteLatitude);
            Assert.Equal("Orion Intelliscope", loaded.InterfaceType);
        }

        [Fact]
        public void OutOfRangeValueIsRefusedAndNotSaved()
        {
            Profiles.Reset();
            ScopeSettings settings = new ScopeSettings(Profiles.DriverID);
            Assert.Throws<DriverInvalidValueException>(() => settings.AzimuthTicks = 0);
            Assert.Throws<DriverInvalidValueException>(() => settings.SiteLongitude = 180.5);
            // The refused value leaves the default of 4000 in place.
            Assert.Equal(4000, settings.AzimuthTicks);
            // Nothing was saved, so the profile has no AzimuthTicks value and Get returns an empty
            // string.
            Assert.Equal("", Profiles.Get("AzimuthTicks"));
        }

        [Fact]
        public void RegisterAndUnregisterAddAndRemoveTheProfileEntry()
        {
            Profiles.Reset();
            Telescope.RegisterASCOM(typeof(Telescope));
            // The empty name reads the entry's default value, which registering sets to the
            // driver's description.
            Assert.Equal("Tangent-Compatible Digital Setting Circles", Profiles.Get(""));

            Telescope.UnregisterASCOM(typeof(Telescope));
            Assert.Equal("", Profiles.Get(""));
        }

        [Fact]
        public void UnsupportedInterfaceTypeIsResetToTheFirstWithAWarning()
        {
            Profiles.Reset("InterfaceType", "Sitech");
            using (Ui ui = new Ui(f => Ui.Press(f, "OK")))
            {
                // Creating the Telescope loads the settings, shows the warning the handler
                // answers, and writes the first listed type back.
                new Telescope();
                Assert.Contains("'Sitech' is no longer supported", ui.Seen[0]);
            }
            Assert.Equal(ProtocolFactory.ProtocolNames[0], Profiles.Get("InterfaceType"));

            // The setup window shows the first one too, and OK saves what it shows
            Profiles.Reset("Port", "COM1");
            ScopeSettings settings = new ScopeSettings(Profiles.DriverID);
            settings.InterfaceType = "Sitech";
            using (new Ui(f => Ui.Press(f, "OK")))
            {
                // The window is given the unlisted type; pressing OK saves the first listed one it
                // shows.
                new SetupDialogForm(settings).ShowDialog();
            }
            Assert.Equal(ProtocolFactory.ProtocolNames[0], settings.InterfaceType);
        }
    }
}
