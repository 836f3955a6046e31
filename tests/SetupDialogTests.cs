/*
 * Drives the setup window through SetupDialog, with Ui handlers editing its controls by name and
 * pressing its buttons, then checks the profile and the Telescope's properties. OK saves the
 * edited and validated fields, and Cancel after a refused field keeps the old ones. The encoder
 * test sets the reverse-azimuth box from the way the count moved, and checking reverse altitude
 * asks for confirmation first.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class SetupDialogTests
    {
        [Fact]
        public void OkSavesTheEditedFields()
        {
            Profiles.Reset("Port", "COM1");
            Telescope telescope = new Telescope();
            using (new Ui(f =>
                {
                    Ui.Find<TextBox>(f, "telescopeNameTextbox").Text = "Backyard Dob";
                    Ui.Find<TextBox>(f, "apertureDiameterTextbox").Text = "0.25";
                    Ui.Find<ComboBox>(f, "interfaceCombo").SelectedItem = "Orion Intelliscope";
                    Ui.Find<ComboBox>(f, "portCombo").Text = "com5";
                    Ui.Find<TextBox>(f, "latDegTextbox").Text = "45";
                    Ui.Find<TextBox>(f, "latMinTextbox").Text = "30";
                    Ui.Find<ComboBox>(f, "latDirCombo").SelectedIndex = 1;
                    // ValidateChildren runs each field's validation, as moving focus would, before
                    // OK is pressed.
                    f.ValidateChildren();
                    Ui.Press(f, "OK");
                }))
            {
                telescope.SetupDialog();
            }

            Assert.Equal("Backyard Dob", telescope.Name);
            Assert.Equal("Backyard Dob", Profiles.Get("Name"));
            Assert.Equal(0.25, double.Parse(Profiles.Get("ApertureDiameter")));
            Assert.Equal("Orion Intelliscope", Profiles.Get("InterfaceType"));
            // The port typed in lower case is saved in upper case.
            Assert.Equal("COM5", Profiles.Get("Port"));
            // 45 degrees 30 minutes is 45.5, and the second direction entry makes it -45.5.
            Assert.Equal(-45.5, telescope.SiteLatitude);
            // The new interface type is the one used at the next connect
            Assert.IsType<IntelliscopeProtocol>(ConnectTests.Comm(telescope));
        }

        [Fact]
        public void BadFieldIsRefusedWithItsMessageAndCancelKeepsTheOldValues()
        {
            Profiles.Reset("ApertureDiameter", "0.3");
            Telescope telescope = new Telescope();
            // The refused aperture brings up a message whose text is Seen[1], answered by the
            // second handler; the first handler then cancels the window.
            Ui ui = new Ui(f =>
                {
                    Ui.Find<TextBox>(f, "apertureDiameterTextbox").Text = "abc";
                    f.ValidateChildren();
                    Ui.Press(f, "Cancel");
                },
                f => Ui.Press(f, "OK"));
            using (ui)
            {
                telescope.SetupDialog();
            }

            Assert.Contains("Aperture Diameter must greater than 0", ui.Seen[1]);
            // Cancel keeps the earlier 0.3 on the Telescope and in the profile.
            Assert.Equal(0.3, telescope.ApertureDiameter);
            Assert.Equal("0.3", Profiles.Get("ApertureDiameter"));
        }
    

        [Theory]
        [InlineData(150, false)]
        [InlineData(-150, true)]
        public void EncoderTestSetsReverseAzimuthFromTheChange(int a_iTurn, bool a_bReversed)
        {
            // The NGC-MAX type and 4000 ticks a turn match the Box the window's test talks to.
            Profiles.Reset("InterfaceType", "JMI NGC-MAX", "AzimuthTicks", "4000");
            // Starting from the opposite of the expected value means the assertion fails if the
            // handler never reads the checkbox.
            bool bChecked = !a_bReversed;
            Ui ui;
            using (Box box = new Box(2000, 1000))
            {
                ui = new Ui(f =>
                    {
                        // The port must be chosen from the window's list
                        Ui.Find<ComboBox>(f, "portCombo").SelectedItem = Box.Port;
                        f.ValidateChildren();
                        // Test... runs the encoder test, whose dialogs the later handlers answer;
                        // the third of them turns the azimuth count by a_iTurn before pressing OK.
                        Ui.Press(f, "Test...");
                        bChecked = Ui.Find<CheckBox>(f, "reverseAzimuthCheckbox").Checked;
                        Ui.Press(f, "Cancel");
                    },
                    f => Ui.Press(f, "OK"),
                    f => { box.Move(2000 + a_iTurn, 1000); Ui.Press(f, "OK"); },
                    f => Ui.Press(f, "OK"));
                using (ui)
                {
                    new Telescope().SetupDialog();
                }
            }
            Assert.Contains("Turn your telescope", ui.Seen[2]);
            Assert.Contains(a_bReversed ? "You need to reverse" : "You do not need to reverse", ui.Seen[3]);
            // A rising azimuth count leaves the box unchecked, and a falling one checks it.
            Assert.Equal(a_bReversed, bChecked);
        }

        [Fact]
        public void CheckingReverseAltitudeAsksForConfirmation()
        {
            Profiles.Reset();
            // Starts true so that the assertion fails unless the handler reads an unchecked box.
            bool bChecked = true;
            Ui ui = new Ui(f =>
                {
                    CheckBox altitude = Ui.Find<CheckBox>(f, "reverseAltitudeCheckbox");
                    // As a mouse click does: the box is checked, then Click is raised
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(altitude, new object[] { EventArgs.Empty });
                    bChecked = altitude.Checked;
                    Ui.Press(f, "Cancel");
                },
                f => Ui.Press(f, "No"));
            using (ui)
            {
                new Telescope().SetupDialog();
            }
            Assert.Contains("Are you sure you want to reverse the altitude encoder counts?", ui.Seen[1]);
            // Answering No to the confirmation unchecks the box the click had checked.
            Assert.False(bChecked);
        }
    }
}
